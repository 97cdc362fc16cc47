/*
 * Three speech language codes numbered 1 to 3, so the default 0 matches no member.
 */
namespace YunvaIM
{
    public enum Yvimspeech_language
    {
        im_speech_zn = 1,
        im_speech_ct = 2,
        im_speech_en = 3
    }
}
