// Stand-in for the nend ad plug-in, which can't be had here: it shows no ad; it prints and records
// what is loaded and each show. A show with nothing loaded shows nothing.
using System;
using System.Collections.Generic;

namespace NendUnityPlugin.AD
{
	public class NendAdInterstitial
	{
		public static readonly NendAdInterstitial Instance = new NendAdInterstitial();
		public readonly List<string> loaded = new List<string>();
		public int shown;

		public void Load(string apiKey, string spotId)
		{
			loaded.Add(apiKey + " " + spotId);
			Console.WriteLine("ad: loaded " + apiKey + " " + spotId);
		}

		public void Show()
		{
			if (loaded.Count == 0) return;
			shown++;
			Console.WriteLine("ad: interstitial shown");
		}
	}
}
