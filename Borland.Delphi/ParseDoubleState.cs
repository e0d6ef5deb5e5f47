/*
 * Holds parsing counters, a string and two doubles; Auto layout lets the runtime reorder fields,
 * so it cannot be marshaled.
 */
using System.Runtime.InteropServices;

namespace Borland.Delphi
{
    [StructLayout(LayoutKind.Auto)]
    internal struct ParseDoubleState
    {
        public int I;
        public int Len;
        public int K;
        public double LDouble;
        public string S;
        public int Digit;
        public double LResult;
    }

}
