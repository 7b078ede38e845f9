namespace SinsuiTool.Event
{
	/// <summary>
	/// This tells whether a folder is still being chosen or has been confirmed.
	/// </summary>
	public enum FolderSelectType
	{
		/// <summary>
		/// フォルダ選択中
		/// </summary>
		Select,

		/// <summary>
		/// フォルダ確定
		/// </summary>
		Decided
	}
}
