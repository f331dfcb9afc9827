/*
 * Fg sequence data: repeat state, a raw byte array with its config, size, frequency, cycles and
 * stretch, and a mean count.
 */
using System;

namespace Velvivel.IC.Control.VADetector.Components
{
    public interface VaSequenceFgIF
    {
        int getFgRepeatState();

        Byte[] getFgArray();

        int getFgArrayConfig();

        int getFgArraySize();

        int getFgArrayFrequency();

        int getFgNumMeanValues();

        int getFgArrayCycles();

        int getFgArrayStrech();
    }
}
