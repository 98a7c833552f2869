/*
 * Saves and restores a GameObject's active state through the scene persist manager, with which it
 * registers itself on Awake.
 */
using System.Collections.Generic;
using Controllers;
using Managers;
using UnityEngine;
using Zenject;

public class SavableGameObject : MonoBehaviour, IPersistController {

    [Inject(Id = "ScenePersistManager")]
    protected IPersistManager _scenePersistManager;
    public string saveName;
    public string Name => saveName;

    /// <summary>
    /// Skipped on the first load, so the scene's own state stands; later loads need a bool under
    /// "active", as Save writes it.
    /// </summary>
    public void Load(Dictionary<string, object> dictionary, bool firstLoad = false)
    {
        if (!firstLoad)
        {
            JackUtils.ControllActive(gameObject, (bool)dictionary["active"]);
        }
    }

    public Dictionary<string, object> Save()
    {
        Dictionary<string, object> res = new Dictionary<string, object>();

        res.Add("active", gameObject.activeSelf);

        return res;
    }

    private void Awake()
    {
        _scenePersistManager.Resolve(this);
    }
}
