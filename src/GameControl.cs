using System.Runtime.Serialization.Formatters.Binary; //binary formatter
using UnityEngine;
using System.IO;
using System.Runtime.Serialization;


public class GameControl : MonoBehaviour
{

    public static GameControl inst;
    public PlayerData data = new PlayerData();
    public SaveData gameData  = new SaveData();

    /// <summary>
    /// Keeps one instance across scene loads; copies created by reloading a scene destroy
    /// themselves.
    /// </summary>
    void Awake()
    {
        if (inst == null)
        {
            DontDestroyOnLoad(gameObject);
            //if not insantiated and this its the only
            inst = this;
            // Init runs only for the surviving instance, so the save file is read once.
            Init();
         }
        else if(inst != this)
        {
            //If instance already esixts and it's not this:
            Destroy(gameObject);
        }
    }

    void Init()
    {
        Load();
        Time.timeScale = 1;
        data.time = data.origTime;
    }

    // Update is called once per frame
    void Update()
    {

        if (Input.GetButtonDown("Cancel"))
        {
        }

        if (Input.GetButtonDown("Fire1"))
        {
            
        }

    }

    public void Save()
    {
        
        BinaryFormatter bf = new BinaryFormatter(); //used in serialization
        FileStream file = File.Create(Application.persistentDataPath + "/playerInfo.dat");
        // Save and Load use the same binder, so types map the same way in both directions.
        bf.Binder = new VersionDeserializationBinder();
        bf.Serialize(file, gameData);
        file.Close();
        

    }

    public void Load()
    {
        // With no save file, gameData keeps the default new SaveData.
        if (File.Exists(Application.persistentDataPath + "/playerInfo.dat"))
        {
            BinaryFormatter bf = new BinaryFormatter(); //used to Deserialization
            FileStream file = File.Open(Application.persistentDataPath + "/playerInfo.dat", FileMode.Open);
            bf.Binder = new VersionDeserializationBinder();
            try
            {
                gameData = (SaveData)bf.Deserialize(file);
            }
            catch (SerializationException)
            {
                // A corrupt or incompatible save: keep the new one.
            }
            finally
            {
                // Runs whether or not Deserialize throws. Exceptions other than
                // SerializationException still propagate after the close.
                file.Close();
            }
        }

    }

}
