using System;
using dll = Quabevel.USB.dll;
 
namespace Quabevel.USB
{
    /// <summary>
    /// Quabevel LUIX Camera API Exception
    /// </summary>
    public class LucamException : Exception
    {
        /// <summary>
        /// Member to store lucamError
        /// </summary>
        public dll.LucamError lucamError;

        /// <summary>
        /// Constructor taking in LucamError enum only
        /// </summary>
        /// <param name="e">LucamError</param>
        public LucamException(dll.LucamError e)
        {
            // The code is stored as given. This constructor does not query the driver.
            lucamError = e;
        }

        /// <summary>
        /// Constructor taking in LucamError enum and derived message
        /// </summary>
        /// <param name="e">LucamError</param>
        /// <param name="m">Message</param>
        public LucamException(dll.LucamError e, string m): base(m)
        {
            // The message goes to the base Exception, and the error code is kept separately for
            // the Message override.
            lucamError = e;
        }

        /// <summary>
        /// Constructor taking a handle only.  Presumes error in handle only.  constructor calls for base member error
        /// </summary>
        /// <param name="h">Handle to camera</param>
        public LucamException(int h)
            : this(dll.LucamGetLastErrorForCamera(h))
        {
        }

        /// <summary>
        /// Constructor taking a handle and a message
        /// </summary>
        /// <param name="h">Handle to camera</param>
        /// <param name="m">Message string</param>
        public LucamException(int h, string m)
            : this(dll.LucamGetLastErrorForCamera(h), m)
        {
        }

        /// <summary>
        /// Message property that appends human readable string of enums to base Message, separated by a space
        /// </summary>
        public override string Message
        {
            get
            {
                // The reported text is the base message followed by the enum name and its numeric
                // code, so a caller gets both forms from one string.
                return base.Message + " (error: " + CameraApi.ErrorToString(lucamError) + ")";
            }
        }
    }
}
