/*
 * Contract that turns a received int list into a spectrum.
 */
using System;
using System.Collections.Generic;


namespace Velvivel.IC.Lumen.Data
{
    interface IModeBehaviour
    {
        ISpectrum getSpectrum(List<Int32> b);
    }
}
