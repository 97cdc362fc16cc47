/*
 * Two speech output forms numbered 0 and 1, with simplified as the default 0.
 */
namespace YunvaIM
{
    public enum yvimspeech_outlanguage
    {
        im_speechout_simplified = 0,
        im_speechout_traditional = 1
    }
}
