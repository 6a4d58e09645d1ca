/*
 * Declares two serializable combo records: ComboUI keeps its counters as SInt with a carrier type
 * and score text, and SATICombo keeps plain ints with an IgnoreReset flag.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Rendering;
using System.Xml.Serialization;
using Facebook.Unity;
using System;
using System.Security.Cryptography;

[System.Serializable]
public class ComboUI
{
    public int ComboIndex;
    public int UICount;
	
	public SInt ComboCount = new SInt();
	public SInt Value = new SInt();
	
	public CarrierType carrierType;
	public Text_Score text;
}

[System.Serializable]
public class SATICombo
{
	public int ComboIndex;
	public int UICount;
	public int ComboCount;
	public int AccumulatedScore;
	public bool IgnoreReset;

	/// <summary>
	/// A new combo starts with UICount 1 and zero count and score.
	/// </summary>
	public SATICombo(int TmpComboIndex, bool TmpIgnoreReset)
	{
		this.ComboIndex = TmpComboIndex;
		this.UICount = 1;
		this.ComboCount = 0;
		this.AccumulatedScore = 0;
		this.IgnoreReset = TmpIgnoreReset;
	}
}
