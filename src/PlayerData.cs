using UnityEngine;

public class PlayerData {
    public int hp = 10000;
    public int origHP = 10000; //set origHP for character que
    /// <summary>
    /// Defaults only; time is replaced with origTime when a run starts.
    /// </summary>
    public float time = 45f;        //in seconds
    public float origTime = 500000f;    //in seconds
    public long highScore;
    public float distance;
    public bool gameOver;
}
