namespace Journey
{
	/// <summary>
	/// The type list for tblCastType; a type stays while journey members use it.
	/// </summary>
	public class frmSelectCastType : frmSelectType
	{
		public frmSelectCastType()
		{
			strTable = "tblCastType";
			strIDColumn = "intCastTypeID";
			strNameColumn = "strCastType";
			strRelatedTable = "tblCast";
			strError = "Cannot delete Member Type, there are Journey Member(s) that require it.";
			this.Text = "Journey Member Types";
		}
	}
}
