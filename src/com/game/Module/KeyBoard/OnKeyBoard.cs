namespace Com.Game.Module.KeyBoard {
	/// <summary>
	/// Called by KeyBoardView with the number typed so far, as text.
	/// </summary>
	public delegate void OnKeyBoard(string num);
}
