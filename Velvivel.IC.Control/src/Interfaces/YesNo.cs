/*
 * COM-visible two-member enum; declaration order makes No 0 and Yes 1.
 */
using System.Runtime.InteropServices;

namespace Velvivel.IC.Control.Interfaces
{
    [Guid("248D3700-21BF-425D-82D2-259184124465")]
    [ComVisible(true)]
    public enum YesNo
    {
        No,
        Yes
    }
}
