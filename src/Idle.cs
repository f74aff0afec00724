using UnityEngine;

/// <summary>
/// Empty animator state behaviour that adds no logic of its own.
/// </summary>
public class Idle : StateMachineBehaviour {

}
