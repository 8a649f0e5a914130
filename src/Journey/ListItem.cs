/*
 * Pairs a display string with an integer value; ToString and DisplayString both return the string,
 * so a list control shows the text while code reads Value.
 */
using System; 
using System.Windows.Forms; 
using System.Data.SqlClient; 
using System.Data.OleDb;


namespace Journey
{
    public class ListItem
    {
        public String String;
        public Int32 Value;
        public ListItem()
        {
            String = "";
            Value = 0;
        }
        public ListItem(string strString, Int32 iVal)
        {
            String = strString;
            Value = iVal;
        }

        public override string ToString()
        {
            return this.String;
        }

        public string DisplayString
        {
            get { return this.String; }
        }
    }
}
