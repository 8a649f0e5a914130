namespace Journey
{
	/// <summary>
	/// The type list for tblPointType; a type stays while journey points use it.
	/// </summary>
	public class frmSelectPointType : frmSelectType
	{
		public frmSelectPointType()
		{
			strTable = "tblPointType";
			strIDColumn = "intPointTypeID";
			strNameColumn = "strPointType";
			strRelatedTable = "tblPoint";
			strError = "Cannot delete Point Type, there are Journey Point(s) that require it.";
			this.Text = "Journey Point Types";
		}
	}
}
