// Stand-in for the maker's ad SDK: there is no ad network here. Loads answer at the next frame, filled
// unless a test turns fill off; shows and rate requests print what a player would see.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SDK.Net.Response;
using UnityEngine;

namespace SDK.Net.Response
{
	public class MoreApp
	{
		public string icon;
		public string url;
	}
}

namespace SDK.Api
{
	public class AdListenerEventAgr : EventArgs
	{
	}

	public class InterstitialAdControl
	{
		public static bool fill = true;
		HashSet<string> loaded = new HashSet<string>();
		public event EventHandler<AdListenerEventAgr> AdLoaded;
		public event EventHandler<AdListenerEventAgr> AdError;

		public void setAdListener()
		{
		}

		public void loadAds(string id)
		{
			Engine.Schedule(null, 0, () => Load(id));
		}

		public void loadAndShowAds(string id)
		{
			Engine.Schedule(null, 0, () =>
			{
				Load(id);
				showAds(id);
			});
		}

		void Load(string id)
		{
			if (fill)
			{
				loaded.Add(id);
				AdLoaded?.Invoke(this, new AdListenerEventAgr());
			}
			else AdError?.Invoke(this, new AdListenerEventAgr());
		}

		public void showAds(string id)
		{
			Engine.Print(loaded.Remove(id) ? "ad shown: " + id : "ad not ready: " + id);
		}
	}

	public class BannerAdControl
	{
		public void hideBanner()
		{
			Engine.Print("banner hidden");
		}
	}

	public class SdkControl
	{
		public void RateGame()
		{
			Engine.Print("rate this game in the store");
		}
	}

	public static class ConstantSdk
	{
		// No online data: the list comes only from a local file named by MORE_APPS, a line "ICON_URL URL" an app.
		public static List<MoreApp> listMoreApp = Environment.GetEnvironmentVariable("MORE_APPS") is string path
			? File.ReadAllLines(path).Select(line => line.Split(' ')).Select(p => new MoreApp { icon = p[0], url = p[1] }).ToList()
			: null;
		public static SdkControl sdkControl = new SdkControl();
	}
}
