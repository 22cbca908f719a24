/*
 * Turns raw image bytes into a System.Drawing Bitmap, returning null for null input and also for
 * bytes that fail to decode, in which case the exception is logged at error level first.
 */
using Common;
using Common.Logger;
using System;
using System.Drawing;
using System.IO;

namespace Engine.SDK.Helpers
{
    public static class Extensions
    {
        public static Bitmap GetBitmap(this byte[] imgData)
        {
            if (imgData != null)
            {
                try
                {
                    return new Bitmap(new MemoryStream(imgData));
                }
                catch (Exception ex)
                {
                    Logger.Log(LogLevel.Error, null, ex);
                    return null;
                }
            }

            return null;
        }
    }
}
