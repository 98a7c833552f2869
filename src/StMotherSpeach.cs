/*
 * Plays localized voice lines for the stepmother, grouped into named events such as patrol,
 * visibility and killing. Speach finds an event by name and plays its next phrase. Each event
 * plays all its phrases in a shuffled round before reshuffling, and each phrase picks one of its
 * term variants. The term is translated and the AudioClip named by that translation is played.
 */
using UnityEngine;
using I2.Loc;
using System.Collections.Generic;

public class StMotherSpeach : MonoBehaviour {
	[System.Serializable]
	public class Phrase
	{
		[TermsPopup]
		public List<string> variants;

		public void Play(AudioSource auSrc) {
			string termName;
			int setSize = variants.Count;
			// The last variant played is kept at index 0 and picks start at 1, so no variant plays
			// twice in a row: with [A, B, C], picking 2 plays C and leaves [C, B, A].
			if (setSize > 1) {
				int rn = Random.Range(1, setSize);
				termName = variants[rn];
				variants[rn] = variants[0];
				variants[0] = termName;
			}
			else if (setSize == 1) { // no need to swap 1st and 0-dim
				termName = variants[0];
			}
			else {
				Debug.LogError("No Variants!");
				return;
			}
			
			string localized;
			string curLanguage = LocalizationManager.CurrentLanguage;
			// Only Russian or English voice is used, and any other current language falls back to
			// English.
			string secondLang = curLanguage != "Russian" ? "English" : "Russian";
			if (LocalizationManager.TryGetTranslation(termName, out localized, 
				overrideLanguage: secondLang)) 
			{
				AudioClip ac =  LocalizationManager.GetTranslatedObject<AudioClip>(localized);
				if (ac != null) {
					auSrc.clip = ac;
					auSrc.Play();
				}
				else {
					Debug.LogError("No CLIP!");
				}
			}
			else {
				Debug.LogError("Cant localize term " + termName);
			}
		}
	}

	[System.Serializable]
	public class EventSpeach 
	{
		public string name;
		public List<Phrase> phrasesList;
		private List<int> nums;
		private int curNum;

		public void MakeNums() 
		{
			// memo last phrase, to not play twice on straight
			int prevPhr = nums != null ? nums[nums.Count -1] : -1;
			List<int> pool = new List<int>();
			for (int i=0; i < phrasesList.Count; i ++) {
				pool.Add(i);
			}
			nums = new List<int>();

			int j = 0;
			// Draws without replacement, so each phrase plays once per round; the first draw is
			// repeated if it matches the previous round's last phrase, unless only one phrase is
			// left.
			while (j < phrasesList.Count) {
				int r = Random.Range(0, pool.Count);
				// if it is 1st and equal prevEvent, reget
				if (j == 0 && prevPhr != -1 && pool.Count > 1 && pool[r] == prevPhr) {
					continue;
				}
				nums.Add(pool[r]);
				pool.RemoveAt(r);
				j++;
			}
			string st = "";
			foreach(int pnum in nums) {
				st += " " + pnum;
			}
		}

		public void Play(AudioSource auSrc) {
			if (nums == null || curNum >= nums.Count) {
				MakeNums();
				curNum = 0;
			}
			Phrase sFrase = phrasesList[nums[curNum]];
			curNum ++;

			if (sFrase != null) {
				sFrase.Play(auSrc);
			}
			else {
				Debug.Log("No phrase!");
			}
		}
	}

	public AudioSource auSrc;
	public List<EventSpeach> eventSpeachList;
	private Dictionary<string, EventSpeach> _events;

	/// <summary>
	/// Built once from eventSpeachList on first access; names must be unique, because
	/// Dictionary.Add throws on a repeat.
	/// </summary>
	public Dictionary<string, StMotherSpeach.EventSpeach> events {
		get {
			if (_events == null) {
				_events = new Dictionary<string, StMotherSpeach.EventSpeach>();
				foreach(var evSp in eventSpeachList) {
					_events.Add(evSp.name, evSp);
				}
			}
			return _events;
		}
	}

	[ContextMenu("Patrol")]
	public void Patrol() {
		Speach("patrol");
	}

	[ContextMenu("Visibility")]
	public void Visibility() {
		Speach("visibility");
	}

	[ContextMenu("Killing")]
	public void Killing() {
		Speach("killing");
	}

	public void Speach(string termName) {
		EventSpeach ep = null;
		if (events.TryGetValue(termName, out ep)) {
			ep.Play(auSrc);
		}
		else {
			Debug.LogWarning("No " + termName);
		}
	}

	public void SetVolumeByBarier(float newVol) {
		auSrc.volume = newVol;
	}
}
