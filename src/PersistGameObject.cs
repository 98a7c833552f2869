/*
 * Keeps one object per key alive across scene loads. The first object to wake with a key is kept
 * with DontDestroyOnLoad and notifies its IPersistAwake components; any later object with the same
 * key destroys itself. This code never removes entries from the static map.
 */
using System.Collections.Generic;
using Managers;
using Misc;
using UnityEngine;

public class PersistGameObject : MonoBehaviour
{
    public interface IPersistAwake {
        void OnPersistInit(PersistGameObject persist);
    }
			
    public static Dictionary<string, PersistGameObject> persists = new Dictionary<string, PersistGameObject>();

    [SerializeField] private string _key = "";

    /// <summary>
    /// Falls back to the GameObject's name when no key is set, so objects with the same name share
    /// a key.
    /// </summary>
    public string key
    {
        get {
            if (_key == "") {
                _key = gameObject.name;
            }
            return _key;
        }
        set { _key = value; }
    }
			
    [ContextMenu("Test()")]
    public void Test() {
        Debug.Log("key " + key);
    }

    void Awake()
    {
        if (persists.ContainsKey(key) == false) {
            DontDestroyOnLoad(gameObject);
            persists.Add(key, this);
            foreach (var comp in GetComponents<Component>()){
                if (comp is IPersistAwake persistAwake){
                    persistAwake.OnPersistInit(this);
                }
            }
        }
        else {

            Destroy(gameObject);
        }
    }
}
