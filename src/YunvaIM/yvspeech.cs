/*
 * Four speech modes numbered 0 to 3, where file only is 0 and thus the default.
 */
namespace YunvaIM
{
    public enum yvspeech
    {
        speech_file = 0,
        speech_file_and_url = 1,
        speech_url = 2,
        speech_live = 3,
    }
}
