// Replacement for CodeStage's Anti-Cheat Toolkit, which no registry serves: it reads plain PlayerPrefs.
namespace CodeStage.AntiCheat.ObscuredTypes {

	public static class ObscuredPrefs {
		public static int GetInt (string key) {
			return UnityEngine.PlayerPrefs.GetInt (key);
		}
	}
}
