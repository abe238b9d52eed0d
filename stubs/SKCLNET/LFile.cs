// Stand-in for the SKCLNET licence-file library. It always refuses: the library handshake
// (LibTest) fails, so no licence file is opened; the file reads as an expired demo with no days
// left; nothing written to it is kept and its Expired event never fires. No key is made or accepted.
using System;

namespace SKCLNET
{
    public enum SKLFTYPES
    {
        lf_DiskLinked
    }

    public enum SKGETVARNUM
    {
        md_MaxExpireSoftDays
    }

    public delegate void ExpiredEventHandler();

    public class LFile : IDisposable
    {
        public event ExpiredEventHandler Expired;

        public string Name { get; set; }

        public bool Visible { get; set; }

        public int CPAlgorithm { get; set; }

        public string CPAlgorithmDrive { get; set; }

        public int LFOpenFlags { get; set; }

        public bool Enabled { get; set; }

        public int TCSeed { get; set; }

        public string LFName { get; set; }

        public string LFPassword { get; set; }

        public int StatusChkInterval { get; set; }

        /// <summary>No licence file is open: neither demo ("D") nor registered ("N").</summary>
        public string ExpireMode
        {
            get { return string.Empty; }
            set { }
        }

        public bool IsExpired => true;

        public int DaysLeft => 0;

        public string ExpireDateSoft
        {
            get { return string.Empty; }
            set { }
        }

        public bool IsClockTurnedBack => false;

        public int LastErrorNumber => 1;

        public string LastErrorString => "No licence library is installed.";

        public int TCSessionCode => 0;

        public string DateFormat => "MM/dd/yyyy";

        /// <summary>The handshake the caller checks; the stand-in never answers it.</summary>
        public int LibTest(int value)
        {
            return 0;
        }

        public int CPCheck(int value)
        {
            return 0;
        }

        public int CPAdd(int value, int flags)
        {
            return 1;
        }

        public int LFAlias(string aliasName, int flags, SKLFTYPES type, string password, ref int userCounter)
        {
            return 1;
        }

        public bool GetUserOption(int index)
        {
            return false;
        }

        public int GetVarNum(SKGETVARNUM variable)
        {
            return 0;
        }

        public string GetUserString(int index)
        {
            return string.Empty;
        }

        public void SetUserString(int index, string value)
        {
        }

        public int GetUserNumber(int index)
        {
            return 0;
        }

        public void SetUserNumber(int index, int value)
        {
        }

        public void Dispose()
        {
        }
    }
}
