/*
 * Declares three analytics enums: results of recording an event, logging levels from None to All,
 * and a user gender whose default value is None.
 */
namespace Analytics
{
    public enum EventRecordStatus
    {
        Failed,
        Recorded,
        UniqueCountExceeded,
        ParamsCountExceeded,
        LogCountExceeded,
        LoggingDelayed
    }
    
    public enum LogLevel
    {
        None,
        CriticalOnly,
        Debug,
        All
    }
    
    public enum UserGender
    {
        None,
        Male,
        Female
    }
}
