/*
 * Links one attachment file name to a document id through its own id.
 */
using System.Windows.Forms;
using System.Data.SqlClient;

namespace common
{
    public class docAttachmentClass
    {
        public long docAttachmentId;
        public long docId;
        public string fileName;
    }
}
