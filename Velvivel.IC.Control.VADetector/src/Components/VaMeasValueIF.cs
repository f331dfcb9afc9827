/*
 * Describes a measurement value: its type as a string, value count, time, two interpolation counts
 * and range factors.
 */
using System;
using System.Collections.Generic;

namespace Velvivel.IC.Control.VADetector.Components
{
    public interface VaMeasValueIF
    {
        String getMeasValueType();

        int getNumMeasValues();

        double getMeasTime();

        int getNumInterpolValuesDeformation();

        int getNumInterpolValuesRangeChanged();

        List<UtilVaRange> getRangeFactors();
    }
}
