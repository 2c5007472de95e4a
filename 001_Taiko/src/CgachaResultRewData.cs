/*
 * Holds one gacha result entry: the reward data, a god parameter and a bonus flag, each exposed
 * through a plain get and set property without checks.
 */
using mt.ui;
using elrinex;
using elrinex.entity;
using UnityEngine;
using UnityEngine.UI;
public class CgachaResultRewData
{
	private CgachaRewardData _rewData;
	private CgodParam _gp;
	private bool _bonus;
	
	public CgachaRewardData rewData
	{
		get
		{
			return _rewData;
		}
		set
		{
			_rewData = value;
		}
	}

	public CgodParam gp
	{
		get
		{
			return _gp;
		}
		set
		{
			_gp = value;
		}
	}

	public bool bonus
	{
		get
		{
			return _bonus;
		}
		set
		{
			_bonus = value;
		}
	}
}
