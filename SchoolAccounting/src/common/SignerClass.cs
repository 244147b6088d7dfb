/*
 * Signer record with an id, a start date, five numbered name fields and five numbered post fields,
 * all public and unset until assigned.
 */
using System.Windows.Forms;
using System.Data.SqlClient;

namespace common
{
    public class SignerClass
    {
        public long ID;
        public long StartDate;
        public string Name1;
        public string Name2;
        public string Name3;
        public string Name4;
        public string Name5;
        public string Post1;
        public string Post2;
        public string Post3;
        public string Post4;
        public string Post5;
    }
}
