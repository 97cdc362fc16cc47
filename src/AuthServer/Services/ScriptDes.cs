using System;

namespace AuthServer.Services
{
    /// <summary>
    /// Decoder of the downloaded version file. Declared only: no decoder is provided here.
    /// </summary>
    public class ScriptDes
    {
        public static string DecodeCallback(string text)
        {
            throw new NotSupportedException("ScriptDes.DecodeCallback is not provided");
        }
    }
}
