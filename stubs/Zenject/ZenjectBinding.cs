// Stand-in for Zenject's ZenjectBinding: the scene's context binds each listed component as its own concrete type.
using UnityEngine;

namespace Zenject
{
    public class ZenjectBinding : MonoBehaviour
    {
        public Component[] Components;
    }
}
