/*
 * Represents one shooter with a name, icon, overall win flag and a fixed array of three per-round
 * records, which the methods read and update by round index. An index at or past the third round
 * is ignored on writes and gives null or false on reads.
 */
using UnityEngine;
public class ShootingPlayer{

	public Sprite playerIcon;
	public string playerName;
	public bool isWin;
	public RoundData[] rounds = new RoundData[]{new RoundData(),new RoundData(),new RoundData()};

	public RoundData GetRoundData(int index){
		if (index < rounds.Length) {
			return rounds [index];
		}
		return null;
	}

	public bool GetRoundWin(int roundCount)
    {
        if (roundCount < rounds.Length) {
            return rounds[roundCount].isWin;
        }
        return false;
    }

	public void SetRoundWin(int roundCount){
		if (roundCount < rounds.Length) {
			rounds [roundCount].isWin = true;
		}
	}

	public void SetRoundScore(int roundCount,int score){
		if (roundCount < rounds.Length) {
			// Adds to the round's score rather than replacing it.
			rounds [roundCount].score += score;
		}
	}

	public void SetRandomName(){
		string[] names = new string[]{"John","Michelle","Amy","Kim","Mary",
			"David","Sunny","James","Maria","Michael",
			"Sarah","Robert","Lily","William","Jessica",
			"Paul","Crystal","Peter","Jennifer","George",
			"Rachel","Thomas","Lisa","Daniel","Elizabeth",
			"Kevin","Angela","Richard","Emily","Charles"};
		// Random.Range with int bounds excludes the upper bound, so any of the 30 names can be
		// chosen.
		playerName = names [Random.Range(0,names.Length)];
	}

	public class RoundData{
		public int score;
		public bool isWin;
	}

}
