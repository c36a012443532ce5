using System;
using System.Windows.Forms;

namespace ProjectSoltaLia
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            SoltaLia form = new SoltaLia();
            try
            {
                Application.Run(form);
            }
            catch (ObjectDisposedException)
            {
                //Mono throws here once SoltaLia_Load has closed the form
            }
            //Mono's NotifyIcon stays out of the form's components: dispose it before its finalizer meets a closed display
            form.notifyIconDwd.Dispose();
        }
    }
}
