/*
 * Plain stand-in for the phone's interstitial-ad plug-in, reached through AndroidJavaObject. An ad
 * that is asked for loads at once; showing it prints one line with the unit id and uses it up.
 */
using System;

namespace com.example.googleplayplugin
{
	public class playads
	{
		private string m_unitId;
		private bool m_loaded;

		public void playintads(string p_unitId)
		{
			m_unitId = p_unitId;
			m_loaded = true;
		}

		public bool isInterstitialLoaded()
		{
			return m_loaded;
		}

		public void displayInterstitial()
		{
			Console.WriteLine("Interstitial " + m_unitId);
			m_loaded = false;
		}
	}
}
