/*
 * Defines an event-log entry and a static manager for such entries. As written, SaveEvent returns
 * its argument unchanged, getEvents returns null, and ClearEvents and ShowEventsLog do nothing.
 */
using System.Windows.Forms;

namespace Commons
{
    public class EventsLogManager
    {
        public static bool IsDeleteAble = false;

        public static EventsLogClass SaveEvent(EventsLogClass eventlog)
        {
            return eventlog;
        }

        public static EventsLogClass[] getEvents(string cond)
        {
            return null;
        }

        public static void ClearEvents()
        {
        }

        public static void ShowEventsLog()
        {
        }

    }

    public class EventsLogClass
    {
        public long ID = -1;
        public long pkId = 0;
        public long Code = 0;
        public string tableName;
        public string title;
        public long issueDate;
        public long issueTime;
        public EventLogOperation operation;
        public string username;

        public EventsLogClass()
        {

        }

        /// <summary>
        /// Stamps the current date and time and the username read from Variables under "Username".
        /// ID stays at -1 unless something assigns it.
        /// </summary>
        public EventsLogClass(string tableName, string title, long pkId, long Code, EventLogOperation operation)
        {
            this.tableName = tableName;
            this.title = title;
            this.pkId = pkId;
            this.Code = Code;
            this.operation = operation;
            this.issueDate = DateTimeManager.GetNowDateLong();
            this.issueTime = DateTimeManager.GetNowTime();
            this.username = new Variables().Get("Username").AsString();
        }
    }
}
