namespace Journey
{
	/// <summary>
	/// Registration check. The caller sets RegisterCode (the stored RegCode setting) and asks
	/// IsRegistered. No registration rule is known, so no code is recognised and the check never
	/// passes.
	/// </summary>
	public class frmRegister : System.Windows.Forms.Form
	{
		public string RegisterCode;

		/// <summary>
		/// No registration rule is known, so no code is recognised: always false.
		/// </summary>
		public bool IsRegistered()
		{
			return false;
		}
	}
}
