/*
 * A view item whose reset, show and hide hooks all do nothing.
 */
using Zenject;

public class RespVideoAskUi : ViewItemBehaviour
{
	public override void OnReset () {
	}

	public override void OnShow() {
    }
	public override void OnHide() {
	}
}
