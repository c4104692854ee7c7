// Stand-in for a printer (a device): instead of printing, the rendered document is written to a
// spool folder named after the printer, App_Data/spool/<printer>/ under the web application
// (the current directory outside one).
using System;
using System.IO;
using System.Web;

namespace Stampanti
{
    public static class Stampante
    {
        public static string cartellaSpool(string nomeStampante)
        {
            string radice = HttpRuntime.AppDomainAppPath ?? Directory.GetCurrentDirectory();
            return Path.Combine(radice, "App_Data", "spool", nomeStampante);
        }

        public static void stampa(string nomeStampante, string nomeDocumento, byte[] dati)
        {
            string cartella = cartellaSpool(nomeStampante);
            Directory.CreateDirectory(cartella);
            File.WriteAllBytes(Path.Combine(cartella, DateTime.Now.ToString("yyyyMMdd_HHmmss_fff_") + nomeDocumento), dati);
        }
    }
}
