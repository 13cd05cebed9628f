using System;

/// <summary>
/// One gun's settings, indexed by StaticVariables._selectedGunNumber in GameManager._GunsPropertie.
/// </summary>
[Serializable]
public class Gunproperties
{
	public int _bulletsCount;
	public float _reloadTIme;
	public float _maxScopeVal;
	public float _range;
	/// <summary>
	/// Reduces the scope sway; it must stay below 10.
	/// </summary>
	public float _statbility;
}
