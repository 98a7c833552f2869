/*
 * Registry of on-screen buttons keyed by each button's concrete type, used to look up, enable or
 * disable a button by type. Each button is marked mandatory or not when added, and the HideAllTemp
 * methods disable only the non-mandatory ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ModestTree;
using Unity;

namespace Managers
{
    public class ButtonManager
    {
        private Dictionary<Type, ButtonWrapper> _commonBtns;

        public ButtonManager()
        {
            _commonBtns = new Dictionary<Type, ButtonWrapper>();
        }

        /// <summary>
        /// One button per concrete type: adding a second button of the same type throws, because
        /// Dictionary.Add rejects duplicate keys.
        /// </summary>
        public void Add(CommonBtn btn, bool isMandatory = true)
        {
            ButtonWrapper buttonWrapper = new ButtonWrapper
            {
                commonBtn = btn,
                isMandatory = isMandatory
            };
            _commonBtns.Add(btn.GetType(), buttonWrapper);
        }

        /// <summary>
        /// An unregistered type is ignored, since Get returns null and the call is skipped.
        /// </summary>
        public void Enable(Type type)
        {
            Get(type)?.Enable();
        }

        public void Disable(Type type)
        {
            Get(type)?.Disable();
        }

        public CommonBtn Get(Type type)
        {
            if (_commonBtns.TryGetValue(type, out ButtonWrapper result))
            {
                return result.commonBtn;
            }
            return null;
        }
        public void HideAllTemp()
        {
            _commonBtns.Values.Where(x => !x.isMandatory)
                .ForEach(x => x.commonBtn.Disable());
        }

        /// <summary>
        /// Types listed in args are spared even when non-mandatory; mandatory buttons are never
        /// touched.
        /// </summary>
        public void HideAllTempExcept(params Type[] args)
        {
            _commonBtns
                .Where(x => !x.Value.isMandatory && !args.Contains(x.Key))
                .ForEach(x => x.Value.commonBtn.Disable());
        }

        public class ButtonWrapper
        {
            public CommonBtn commonBtn;
            public bool isMandatory;
        }
    }
}
