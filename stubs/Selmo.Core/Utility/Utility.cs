// Stand-in for Selmo.Core's utilities: the single-instance check and screenshots of a form.
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Selmo.Core.Utility
{
    public static class CheckForRunningInstance
    {
        private static FileStream lockFile;

        public static string AssemblyLocation { get; set; }

        /// <summary>
        /// True when another process runs the assembly at AssemblyLocation. The first read takes
        /// a lock on a file beside the assembly and holds it until this process ends.
        /// </summary>
        public static bool IsRunning
        {
            get
            {
                if (lockFile != null)
                {
                    return false;
                }
                FileStream stream = new FileStream(AssemblyLocation + ".lock", FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
                try
                {
                    stream.Lock(0, 1);
                    lockFile = stream;
                    return false;
                }
                catch (IOException)
                {
                    stream.Dispose();
                    return true;
                }
            }
        }
    }

    public static class Screenshots
    {
        /// <summary>
        /// An image of the form as it shows on the screen.
        /// </summary>
        public static Image TakeScreenshot(Form form)
        {
            Bitmap image = new Bitmap(form.Width, form.Height);
            using (Graphics graphics = Graphics.FromImage(image))
            {
                graphics.CopyFromScreen(form.Location, Point.Empty, form.Size);
            }
            return image;
        }
    }
}
