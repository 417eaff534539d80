/*
 * Covers the shared client machinery: the maintenance news fetch, the header's gold binding, saved
 * client data, picture loading, the resource list cache with its versions and expiries, and
 * retrying after a transport error. Each test starts from a reset stage, and those that talk to
 * the game server log in first. Header and Png build the least a test needs: a header with the
 * widgets its status view reads, and the header of a PNG of a chosen size for the resource host to
 * serve.
 */
using System.IO;
using IOPath = System.IO.Path;
using UnityEngine;
using Xunit;

public class CoreTests
{
	public CoreTests()
	{
		Stage.Reset();
	}

	// URLs and the refusal codes

	[Fact]
	public void AMaintenanceAnswerFetchesTheNewsFromTheResourceHost()
	{
		Stage.Login();
		Stage.WriteResource("res/text/news.txt", "本日メンテナンス中です");
		// Result 3000 makes the call fail; the news is then fetched from the resource host and not
		// from the game server.
		Stage.Respond("ramen-game/operation/get_status.api", "{result 3000}");
		Assert.False(Stage.Call(h => APIOperationGetStatus.Exec(h)));
		Assert.True(Player.RunUntil(() => Stage.Received("/res/text/news.txt").Count > 0, 10), "no news was fetched");
	}

	// Notifications

	[Fact]
	public void AGoldChangeReachesTheHeadersCounter()
	{
		FirstScene.Load();
		MainUI lHeader = Header();
		// A frame lets the header hook up to the status before the gold changes.
		Player.Step();
		StatusAccessor.Status.MyStatus.Gold = 1234;
		// The label follows the change without another frame.
		Assert.Equal("1234", lHeader.Gold.text);
	}

	// Client data

	[Fact]
	public void AFinishedTutorialStaysFinishedAfterARestart()
	{
		ClientData lData = StatusAccessor.Status.MyStatus.ClientData;
		lData.SetBool(ClientData.ClientDataTypes.V2Tutorial, true);
		// Save writes the prefs to their file, which is all that is left once the status is
		// cleared.
		lData.Save();
		// The game ends; the next start reads the prefs from their file, as the startup sync does.
		Player.Reset();
		StatusAccessor.Status.Clear();
		StatusAccessor.Status.MyStatus.ClientData.SetUpData();
		Assert.True(StatusAccessor.Status.MyStatus.ClientData.GetBool(ClientData.ClientDataTypes.V2Tutorial, false));
		// With the tutorial marked done, Initialize returns false and IsTutorial stays false.
		Assert.False(V2Tutorial.Initialize(() => { }));
		Assert.False(V2Tutorial.IsTutorial);
	}

	// Loaders

	[Fact]
	public void TheBossHowToPictureComesFromTheResourceHostAndSizesItsFrame()
	{
		// The cache is cleared so the picture comes from the host and not from an earlier test.
		WWWUtils.ClearCache();
		Stage.WriteResource("res/imagedata/boss/bosshowto.png", Png(320, 480));
		GameObject lDialog = new GameObject("DialogBossHowTo");
		GameObject lFrame = new GameObject("Attach_BossHowTo");
		lFrame.transform.parent = lDialog.transform;
		BoxCollider lCollider = lFrame.AddComponent<BoxCollider>();
		lDialog.AddComponent<DialogBossHowTo>();
		// The frame's height takes the picture's 480; its centre at -240 is half that below the
		// top, in keeping with the Top pivot.
		Assert.True(Stage.RunFramesUntil(() => lCollider.size.y == 480, 20), "the picture did not size its frame");
		Assert.Equal(new Vector3(0, -240, 0), lCollider.center);
		// The dialog puts the picture in a child named Texture under the frame.
		UITexture lPicture = lFrame.transform.Find("Texture").GetComponent<UITexture>();
		Assert.Equal(320, lPicture.mainTexture.width);
		Assert.Equal(UIWidget.Pivot.Top, lPicture.pivot);
	}

	[Fact]
	public void TheListedResourcesAreCachedAndTheNextListAsksOnlyForChanges()
	{
		Stage.Login();
		WWWUtils.ClearCache();
		BigPrefs.Clear();
		Stage.WriteResource("res/imagedata/boss/icon/1_1.png", Png(64, 64));
		string lUrl = URLs.GetBossIconURL("1_1");
		// Reply: the resource root, one entry, that entry as version 3 with its URL, and the
		// update time that the next list request sends back.
		Stage.Respond("ramen-game/mastersp/get_resource_list.api", "{self}res/", "1", "3," + lUrl, "1700000000000");
		// As the startup sync asks for the list (src/Sender.cs) and hands it on.
		APIMasterspGetResourceList.SetForce();
		// BigPrefs was just cleared, so this first request sends last_update 0.
		Assert.True(Stage.Call(h => APIMasterspGetResourceList.Exec(h, !BigPrefs.Exists)));
		bool lAll = false;
		bool lDone = false;
		// The callback gets item i of n; i past n means every item was tried, and s tells whether
		// all of them loaded.
		ListedAssetLoader.PreSet(true, (u, i, n, s) => { if (i > n) { lDone = true; lAll = s; } return true; });
		Assert.True(Stage.RunFramesUntil(() => lDone, 20), "the resources did not load");
		Assert.True(lAll);
		Assert.Single(Stage.Received("/res/imagedata/boss/icon/1_1.png"));
		// The cached file is recorded with the listed version 3 and stored under the name without
		// expiry.
		Assert.Equal(3, WWWUtils.GetCachedVersion(lUrl));
		Assert.True(File.Exists(WWWUtils.UrlToFilenameWithoutExpire(lUrl)));

		// SetForce again so the list is asked for a second time; that request carries the update
		// time from the first reply.
		APIMasterspGetResourceList.SetForce();
		Assert.True(Stage.Call(h => APIMasterspGetResourceList.Exec(h, !BigPrefs.Exists)));
		var lSent = Stage.Received("mastersp/get_resource_list.api");
		Assert.Contains(";last_update:0;", lSent[0]["params"]);
		Assert.Contains(";last_update:1700000000000;", lSent[1]["params"]);
	}

	[Fact]
	public void AnExpiringPictureIsKeptUntilItsExpiryAndThenFetchedAgain()
	{
		WWWUtils.ClearCache();
		Stage.WriteResource("res/imagedata/banner/1.png", Png(8, 8));
		string lUrl = URLs.ResURL + "imagedata/banner/1.png";
		long lNow = APIBase.GetEpochMills();
		// As BannerController asks: t is the time the cached copy expires.
		System.Func<long, bool> lCache = t =>
		{
			bool lDone = false;
			bool lCached = WWWUtils.CreateCache(lUrl + "?t=" + t, (u, s, e) => lDone = true);
			Assert.True(lCached || Stage.RunFramesUntil(() => lDone, 20), "no download");
			return lCached;
		};

		// Trace: the first ask, with expiry ten minutes ahead, downloads; the same ask is then
		// served from the cache, and so is one with a later expiry, since the copy has not
		// expired: one fetch in all.
		Assert.False(lCache(lNow + 600000));
		Assert.True(lCache(lNow + 600000));
		Assert.True(lCache(lNow + 700000));
		Assert.Single(Stage.Received("/res/imagedata/banner/1.png"));

		WWWUtils.ClearCache();
		// After clearing, a past expiry downloads and stores an already expired copy, so the next
		// ask downloads again: three fetches in total.
		Assert.False(lCache(lNow - 1000));
		Assert.False(lCache(lNow + 600000));
		Assert.Equal(3, Stage.Received("/res/imagedata/banner/1.png").Count);
	}

	// The shared dialogs on the API path

	[Fact]
	public void ATransportErrorFailsTheCallAndTheRetrySendsItAgain()
	{
		Stage.Login();
		Stage.Answer lAnswer = new Stage.Answer();
		// The canned get_status reply; holding it open with FileShare.None keeps the server from
		// reading it.
		string lFile = IOPath.Combine(Stage.ResponsesDir, "ramen-game/operation/get_status.api.txt");
		// While the file is held, the server can't answer (HTTP 500); RetryDialog has no prefab.
		using (File.Open(lFile, FileMode.Open, FileAccess.Read, FileShare.None))
		{
			// The call fails and leaves an error message instead of an answer.
			Stage.Answered<APIOperationGetStatus>(() => APIOperationGetStatus.Exec(lAnswer));
		}
		Assert.True(lAnswer.Done);
		Assert.False(lAnswer.Success);
		Assert.False(string.IsNullOrEmpty(lAnswer.Sender.ErrorMsg));

		// The player taps the retry button, once the connector has let the failed call go.
		lAnswer.Done = false;
		ServerConnector.Instance.Retry();
		Assert.True(Player.RunUntil(() => lAnswer.Done, 10));
		Assert.True(lAnswer.Success);
		var lSent = Stage.Received("operation/get_status.api");
		Assert.Equal(2, lSent.Count);
		// Equal nonces show that the retry resends the same request rather than making a new call.
		Assert.Equal(lSent[0]["nonce"], lSent[1]["nonce"]);
	}

	// The header (MainUI) with only the widgets that its status view reads.
	static MainUI Header()
	{
		GameObject lObject = new GameObject("MainUI");
		MainUI lHeader = lObject.AddComponent<MainUI>();
		lHeader.ShopName = Label(lObject, "ShopName", string.Empty);
		lHeader.ShopLevel = Label(lObject, "ShopLevel", "1");
		lHeader.Gold = Label(lObject, "Gold", "0");
		lHeader.Coin = Label(lObject, "Coin", "0");
		GameObject lGauge = new GameObject("ExpGauge");
		lGauge.transform.parent = lObject.transform;
		lGauge.AddComponent<UIPanel>();
		lHeader.ExpGauge = lGauge.AddComponent<ExpGauge>();
		return lHeader;
	}

	static UILabel Label(GameObject iParent, string iName, string iText)
	{
		GameObject lObject = new GameObject(iName);
		lObject.transform.parent = iParent.transform;
		UILabel lLabel = lObject.AddComponent<UILabel>();
		lLabel.text = iText;
		return lLabel;
	}

	// The start of a PNG file of that size: its signature and header chunk.
	static byte[] Png(int iWidth, int iHeight)
	{
		byte[] lPng = { 0x89, (byte)'P', (byte)'N', (byte)'G', 0x0D, 0x0A, 0x1A, 0x0A, 0, 0, 0, 13, (byte)'I', (byte)'H', (byte)'D', (byte)'R',
			0, 0, 0, 0, 0, 0, 0, 0, 8, 6, 0, 0, 0, 0, 0, 0, 0 };
		// Width and height go in big-endian at bytes 16 to 19 and 20 to 23: 320 becomes 0, 0, 1,
		// 64.
		for (int i = 0; i < 4; i++)
		{
			lPng[16 + i] = (byte)(iWidth >> (24 - 8 * i));
			lPng[20 + i] = (byte)(iHeight >> (24 - 8 * i));
		}
		return lPng;
	}
}
