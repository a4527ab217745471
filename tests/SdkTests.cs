/*
 * Calls UnityFacade through init, an app pause and a focus, a banner and a billing request. The
 * captured output must show onPause followed by onResume, banner position 7, and a toast for a
 * purchase that failed.
 */
using Xunit;

public class SdkTests : SceneTest
{
	[Fact]
	public void ListenerStartsTheSdkOnceForwardsPauseAndBillingComesBackUnpaid()
	{
		var output = Output(() => {
			UnityFacade.instance().init();
			s.listener.SendMessage("OnApplicationPause", true);
			s.listener.SendMessage("OnApplicationFocus", true);
			UnityFacade.instance().showBanner(UnityFacade.BannerPos.Middle_Bottom);
			UnityFacade.instance().doBilling(3);
		});
		// The Java bridge stub finds the listener by this name to send it payFailed.
		Assert.Equal("UnityListener", s.listener.name);
		Assert.DoesNotContain("ReadData", output);
		Assert.Contains("MixFacade.onPause()\ncom.JsonMap.mix.ae.MixFacade.onResume()\n", output);
		Assert.Contains("MixFacade.showBanner(7)", output);
		Assert.Contains("MixFacade.toast(buy 3 failed)", output);
	}
}
