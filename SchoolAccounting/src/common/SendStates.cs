/*
 * Four send states, numbered one to four; zero names none.
 */
namespace common
{
    public enum SendStates
    {
        Normal = 1,
        MustBeSend = 2,
        SentAndNotSync = 3,
        SentAndSync = 4
    };
}
