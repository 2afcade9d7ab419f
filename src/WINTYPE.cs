/// <summary>
/// Outcome kinds, from coin and prize rewards to a lose result.
/// </summary>
[System.Serializable]
public enum WINTYPE
{
	coin,
	prize,
	wall,
	gencoinup,
	dozer,
	damageup,
	coinx2,
	winup,
	lose
}
