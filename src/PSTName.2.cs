namespace SplitTool
{
    /// <summary>
    /// Pairs one output file name with its year; unset year stays zero.
    /// </summary>
    public class PSTName
    {
        private string m_filename;
        private int m_year;
        public string FileName
        {
            get { return m_filename; }
            set { m_filename = value; }
        }
        public int year
        {
            get { return m_year; }
            set { m_year = value; }
        }
    }
}
