/*
 * Holds the game's saved progress: play counts and ranked score lists for each level, the current
 * and furthest cleared level, the player name and the audio settings. It implements ISerializable,
 * so GetObjectData writes the listed fields by key and the matching constructor reads them back.
 * SetHighScore and nextLVL change this state and then call GameControl.inst.Save.
 * VersionDeserializationBinder resolves saved type names against the running assembly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.Runtime.Serialization;

[Serializable]
public class SaveData  : ISerializable{

	public List<Level> levels;

	public int currentLVL;
	public int clearedLVL;

	public bool isMusicOn;
	public string highScoreName;

	public float musicVolume;
	public float soundVolume;

	private int minutes;
	private int seconds;

	[Serializable]
	public class Level {
		public int playcount;
		public List<ScoreEntry> highscore;

		public string HighScoreToString (){
			string res = string.Empty;
			for (int i = 0; i < highscore.Count; i++) {
				res += i+1+". "+highscore[i].name + "\t" + highscore[i].score + "\n";
			}
			return res;
		}
	}

	[Serializable]
	public class ScoreEntry {
		public long score;
		public string name;
	}

	public SaveData(){
		levels = new List<Level>();

		for (int i = 0; i < 5; i++) {
			// Each level starts with an empty high-score list, which SetHighScore and HighScoreToString use.
			levels.Add(new Level { highscore = new List<ScoreEntry> () });
		}
	}

	public SaveData (SerializationInfo info, StreamingContext context)
	{
		levels = (List<Level>)info.GetValue("levels", typeof(List<Level>));
		currentLVL = (int)info.GetValue("currentLVL", typeof(int));
		clearedLVL = (int)info.GetValue("clearedLVL", typeof(int));
		isMusicOn = (bool)info.GetValue("isMusicOn", typeof(bool));
		highScoreName = (string)info.GetValue ("highScoreName", typeof(string));
		musicVolume = (float)info.GetValue ("musicVolume", typeof(float));
		soundVolume = (float)info.GetValue ("soundVolume", typeof(float));
		Debug.Log("SaveData");
		// Progress is restored, but the current level is reset to the first level on every load.
		currentLVL = 0;
	}
	
	public Level GetCurrentLVL (){
		return levels [currentLVL];
	}
	
	/// <summary>
	/// Counts a play, then keeps one entry per name. For a name already listed, a lower or equal
	/// score returns without saving, and a higher score replaces the old one.
	/// </summary>
	public void SetHighScore (long score){
		string user = highScoreName;
		Debug.Log ("sethighscore: " + user + " " + score +" "+ currentLVL);
		Level hs = levels [currentLVL];
		hs.playcount++;
		
		ScoreEntry user_entry = null;
		for (int i = 0; i < hs.highscore.Count; i++) {
			if(hs.highscore[i].name == user){
				if(hs.highscore[i].score >= score){
					return;
				}
				hs.highscore[i].score = score;
				user_entry = hs.highscore[i];
				break;
			}
		}
		if (user_entry == null) {
			user_entry = new ScoreEntry ();
			user_entry.name = user;
			user_entry.score = score;
			hs.highscore.Add (user_entry);
		}
		// After each change the list is sorted again, highest score first, which gives the rank
		// numbers that HighScoreToString prints.
		hs.highscore = hs.highscore.OrderByDescending (o => o.score).ToList();
		
		GameControl.inst.Save ();
	}

	
	public string SetHighScoreString(){
		minutes = (int)Mathf.Floor((GameControl.inst.data.origTime - GameControl.inst.data.time) / 60);
		int seconds = (int)(GameControl.inst.data.origTime - GameControl.inst.data.time) % 60;

	return "High Score: " +GameControl.inst.data.highScore+ "" +
		"\n" +
			"Time: \t\t"  + minutes+ ":" + seconds.ToString("00") + "" +
			"\n" +
			"Distance: \t"  + (long)GameControl.inst.data.distance+"" +"m";
	}

	public bool nextLVL(){
		// With five levels, a currentLVL of 4 is the last one and returns false with no change.
		// Otherwise the level advances, clearedLVL keeps the highest level reached, and the save
		// is written.
		if (currentLVL >= levels.Count-1) {
			return false;
		}
		currentLVL ++;
		if (currentLVL > clearedLVL) {
			clearedLVL = currentLVL;
		}
		GameControl.inst.Save ();
		return true;
	
	}

	public void GetObjectData(SerializationInfo info, StreamingContext context)
	{
		info.AddValue("levels", levels);
		info.AddValue("currentLVL", currentLVL);
		info.AddValue("clearedLVL", clearedLVL);
		info.AddValue("isMusicOn", isMusicOn);
		info.AddValue ("highScoreName", highScoreName);
		info.AddValue ("musicVolume", musicVolume);
		info.AddValue ("soundVolume", soundVolume);

	}
	
}

public sealed class VersionDeserializationBinder : SerializationBinder { 
	public override Type BindToType( string assemblyName, 
	                                string typeName ){ 
		if (!string.IsNullOrEmpty(assemblyName) && 
		    !string.IsNullOrEmpty(typeName)) { 
			Type typeToDeserialize = null;
			// The assembly name read from the stream is replaced by the executing assembly's full
			// name, so each type name resolves against the current build whatever version was
			// recorded.
			assemblyName = 
				System.Reflection.Assembly.GetExecutingAssembly().FullName;
			
			// The following line of code returns the type. 
			typeToDeserialize = Type.GetType(String.Format("{0}, {1}", typeName, assemblyName));
			
			return typeToDeserialize; 
		} 
		return null;
	} 
}
