	/// <summary>
	/// Serializable set of named values: two clicks, a purchase, two music entries, a power-up end.
	/// </summary>
	[System.Serializable]
	public enum sample{
		click1,
		click2,
		purchase,
		music1,
		music2,
		powerup_ends
	}
