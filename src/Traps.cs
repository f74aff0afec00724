/*
 * Marks a trap object with one of five trap kinds, chosen in the inspector.
 */
using UnityEngine;

public class Traps : MonoBehaviour {

	public enum TrapTypes{Electric, Flames , Stab, Hole, Metal}; 
	public TrapTypes trapType;
}
