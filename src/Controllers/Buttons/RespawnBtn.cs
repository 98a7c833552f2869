/*
 * Starts hidden and caches the AdsButton on the same object. A click only writes a log message.
 */
namespace Controllers.Buttons
{
    using Unity;
    using UnityEngine;

    public class RespawnBtn : CommonBtn
    {
        public AdsButton adsButton;

        protected override void OnStart()
        {
            print("OnStart()");
            base.OnStart();
            Disable();
            adsButton = GetComponent<AdsButton>();
        }

        public override void OnClick()
        {
            print("Click");
        }
    }
}
