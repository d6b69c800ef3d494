using UnityEngine;

public class EnemyStatCalculator : MonoBehaviour {

//	EnemyHealth = MIN + (MAX-MIN) * ((Lv-1)/(MaxLv-1)^n) // n significant
//	EnemyScore = MIN + (Max-MIN) * ((Lv-1/(MaxLv-1)^n) // n Significant

//	MaxLv : 50
//	EnemyHealthMIN : 50
//	EnemyHealthMax : 60,000,000
//	EnemyHealthConst : 6.0
//	EnemyHealth = MIN + (MAX-MIN) * ((Lv-1)/(MaxLv-1)^n) * Const

//	EnemyScoreMIN : 2
//	EnemyScorexMax : 5000 (Max Dmg + 5% Bonus)
//	EnemyScoreConst : 3.5
//	EnemyScore = MIN + (Max-MIN) * ((Lv-1/(MaxLv-1)^n) * Const

	int maxLv = 50;
	uint healthMin = 50;
    uint healthMax = 60000000;
	float healthConst1 = 6.0f;
	float healthConst2 = 1.0f;

	uint scoreMin = 2;
    uint scoreMax = 5000;
	float scoreConst1 = 3.5f;
	float scoreConst2 = 1.0f;

	void Start ()
    { 

	}

    /// <summary>
    /// Curve from healthMin at level 1 to healthMax at maxLv; exponent 6 keeps early levels low,
    /// e.g. level 25 gives about 50 + 59999950 * (24/49)^6.
    /// </summary>
    public uint GetEnemyHealth(int lv)
    {
        // The pow term is 0 at lv 1 and 1 at maxLv; levels beyond maxLv exceed healthMax and can
        // overflow the uint cast.
        return (uint)((((float)(healthMax - healthMin) * Mathf.Pow((float)(lv - 1) / (float)(maxLv - 1), healthConst1)) + (float)healthMin) * healthConst2);
    }

    /// <summary>
    /// Same shape with exponent 3.5, running from 2 at level 1 to 5000 at level 50.
    /// </summary>
    public uint GetEnemyScore(int lv)
    {
        return (uint)((((float)(scoreMax - scoreMin) * Mathf.Pow((float)(lv - 1) / (float)(maxLv - 1), scoreConst1)) + (float)scoreMin) * scoreConst2);
    }

	void DoTest()
	{
		int lv = 1;
		Debug.Log ("LV "+ lv + " => " + GetEnemyHealth (lv) +" Score : "+ GetEnemyScore(lv));

        lv = 2;
        Debug.Log ("LV "+ lv + " => " + GetEnemyHealth (lv) +" Score : "+ GetEnemyScore(lv));

        lv = 20;
        Debug.Log ("LV "+ lv + " => " + GetEnemyHealth (lv) +" Score : "+ GetEnemyScore(lv));

        lv = 30;
        Debug.Log ("LV "+ lv + " => " + GetEnemyHealth (lv) +" Score : "+ GetEnemyScore(lv));
	}
}
