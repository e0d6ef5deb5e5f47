using System.IO;

namespace Borland.Delphi
{
    // Delphi's Text file variable: its mode and the reader or writer that is open on it.
    public class Text
    {
        public ushort Mode = 55216;
        public string Filename;
        public TextReader Reader;
        public TextWriter Writer;
    }
}
