/*
 * Installer asset that binds three inspector-assigned config objects as single instances, so
 * components can inject them in the way OptionsUi injects PlayerConfig.
 */
using Config;
using UnityEngine;
using Zenject;

[CreateAssetMenu(fileName = "ScriptableInstaller", menuName = "Installers/Scriptable Installer")]
public class ScriptableInstaller : ScriptableObjectInstaller<ScriptableInstaller>
{
    [SerializeField] private PlayerConfig _playerConfig;
    [SerializeField] private StepmotherConfig _stepmotherConfig;
    [SerializeField] private DifficultyConfig _difficultyConfig;
    
    public override void InstallBindings()
    {
        Container.BindInstance(_playerConfig).AsSingle();
        Container.BindInstance(_stepmotherConfig).AsSingle();
        Container.BindInstance(_difficultyConfig).AsSingle();
    }
}
