/*
 * Tags an object with a type that Health, ObjectHealth and ObjectMovement branch on for damage,
 * health and drag.
 */
using UnityEngine;

public class Objects : MonoBehaviour {

    public enum ObjectTypes { Solid, Breakable, Bendable, Healing, System };
    public ObjectTypes objectType;



}
