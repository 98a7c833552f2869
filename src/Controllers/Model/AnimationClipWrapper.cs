/*
 * A serializable pair of a GameAnimations key and a clip, so the pairs can be edited as a list in
 * the Inspector.
 */
namespace Controllers.Model
{
    using System;
    using UnityEngine;
    
    [Serializable]
    public class AnimationClipWrapper
    {
        public GameAnimations key;
        public AnimationClip clip;
    }
}
