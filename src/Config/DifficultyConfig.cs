/*
 * Config asset type with no fields; the host gives the installer an empty instance.
 */
using UnityEngine;

namespace Config
{
    [CreateAssetMenu(fileName = "DifficultyConfig", menuName = "Config/Difficulty config")]
    public class DifficultyConfig : ScriptableObject
    {
    }
}
