/*
 * Log levels rise from off at 0 through debug and info to error at 3.
 */
namespace YunvaIM
{
    public enum YvlogLevel
    {
        LOG_LEVEL_OFF = 0,
        LOG_LEVEL_DEBUG = 1,
        LOG_LEVEL_INFO = 2,
        LOG_LEVEL_ERROR = 3,
    }
}
