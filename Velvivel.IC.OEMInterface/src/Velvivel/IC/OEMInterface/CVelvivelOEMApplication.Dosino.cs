/*
 * Turns buret calls into device commands. Each call first checks rates with IsRate, and positions,
 * volumes and speeds against CVelvivelOEMInterfaceConst, returning ArgError before any command is
 * built. It then passes one or two (function, parameter setup) steps to Run. Reads go through
 * Execute with a lambda that runs the command and copies the reply back through a local, since a
 * lambda cannot capture a ref parameter. PrepEmpty is the shared path for PREP and EMPTY, and
 * TubeLength turns each tube volume into a length.
 */
using System.Linq;
using Velvivel.IC.OEMInterface.SourceFiles;

namespace Velvivel.IC.OEMInterface
{
    /// <summary>
    /// Dosing calls: an action that needs a port first writes it into the wet parts setup of the
    /// dosino (SET_*), then starts the buret action (DO_*). Rates, positions and volumes outside
    /// the limits of CVelvivelOEMInterfaceConst give ArgError before anything is sent.
    /// </summary>
    public partial class CVelvivelOEMApplication
    {
        public ReturnState GetCylVolume(int device, ref int volume)
        {
            var value = volume;
            var state = Execute(device, FUNCTIONS.GET_CYL_VOLUME, (d, c) => d.runCommand(c, ref value));
            volume = value;
            return state;
        }

        public ReturnState DU_Cock(int device, int port, CockMove move, int notOver)
        {
            // move and notOver go into the setup step. The port is sent with DO_COCK itself,
            // whereas fill and exchange put their port into the setup step.
            return Run(device,
                (FUNCTIONS.SET_COCK, c =>
                {
                    c.setIntParameter(0, (int)move);
                    c.setIntParameter(1, notOver);
                }),
                (FUNCTIONS.DO_COCK, c => c.setIntParameter(0, port)));
        }

        public ReturnState ZeroAdjust(int device, float revRate)
        {
            if (!IsRate(revRate)) return ReturnState.ArgError;
            return Run(device, (FUNCTIONS.ZERO_ADJUST, c => c.setFloatParameter(0, revRate)));
        }

        public ReturnState Adjust(int device, Direction direction)
        {
            // direction is sent as the int value of its enum and is not range-checked.
            return Run(device, (FUNCTIONS.ADJUST, c => c.setIntParameter(0, (int)direction)));
        }

        public ReturnState GoPos(int device, int position, float rate)
        {
            // position is compared directly, so MIN_POSITION and MAX_POSITION themselves are
            // accepted.
            if (!IsRate(rate) || position < CVelvivelOEMInterfaceConst.MIN_POSITION || position > CVelvivelOEMInterfaceConst.MAX_POSITION)
                return ReturnState.ArgError;
            // position goes in as int parameter 0 and rate as float parameter 0.
            return Run(device, (FUNCTIONS.GO_POS, c =>
            {
                c.setIntParameter(0, position);
                c.setFloatParameter(0, rate);
            }));
        }

        public ReturnState DU_ToEnd(int device, float fwdRate)
        {
            if (!IsRate(fwdRate)) return ReturnState.ArgError;
            return Run(device, (FUNCTIONS.TO_END, c => c.setFloatParameter(0, fwdRate)));
        }

        public ReturnState DU_MakeStep(int device, int fillPort, float volume, Direction direction, float fwdRate, float revRate)
        {
            // Both rates and the step volume are checked before either step is sent; fillPort and
            // direction are passed on as given.
            if (!IsRate(fwdRate) || !IsRate(revRate) || !In(volume, CVelvivelOEMInterfaceConst.MIN_STEPVOLUME, CVelvivelOEMInterfaceConst.MAX_STEPVOLUME))
                return ReturnState.ArgError;
            // fillPort goes into the setup step. direction, volume and both rates go with
            // DO_MAKE_STEP as int parameter 0 and float parameters 0 to 2.
            return Run(device,
                (FUNCTIONS.SET_MAKE_STEP, c => c.setIntParameter(0, fillPort)),
                (FUNCTIONS.DO_MAKE_STEP, c =>
                {
                    c.setIntParameter(0, (int)direction);
                    c.setFloatParameter(0, volume);
                    c.setFloatParameter(1, fwdRate);
                    c.setFloatParameter(2, revRate);
                }));
        }

        public ReturnState DU_Fill(int device, int port, float revRate)
        {
            if (!IsRate(revRate)) return ReturnState.ArgError;
            return Run(device,
                (FUNCTIONS.SET_FILL, c => c.setIntParameter(0, port)),
                (FUNCTIONS.DO_FILL, c => c.setFloatParameter(0, revRate)));
        }

        public ReturnState DU_Exchange(int device, int port, float revRate)
        {
            if (!IsRate(revRate)) return ReturnState.ArgError;
            return Run(device,
                (FUNCTIONS.SET_EXCHANGE, c => c.setIntParameter(0, port)),
                (FUNCTIONS.DO_EXCHANGE, c => c.setFloatParameter(0, revRate)));
        }

        public ReturnState PistonPos(int device, ref int position)
        {
            var value = position;
            var state = Execute(device, FUNCTIONS.PISTON_POS, (d, c) => d.runCommand(c, ref value));
            position = value;
            return state;
        }

        public ReturnState Volume(int device, ref float volume)
        {
            var value = volume;
            var state = Execute(device, FUNCTIONS.VOLUME, (d, c) => d.runCommand(c, ref value));
            volume = value;
            return state;
        }

        public ReturnState CockPos(int device, ref int position)
        {
            var value = position;
            var state = Execute(device, FUNCTIONS.COCK_POS, (d, c) => d.runCommand(c, ref value));
            position = value;
            return state;
        }

        public ReturnState DU_Prep(int device, int inPort, float inVolume, float inRate, int outPort, float outVolume, float outRate, int specPort, float specVolume, float specRate)
        {
            // Ports, volumes and rates are packed in the order in, out, spec, and PrepEmpty uses
            // that order as its parameter indexes.
            return PrepEmpty(device, FUNCTIONS.PREP, new[] { inPort, outPort, specPort }, new[] { inVolume, outVolume, specVolume }, new[] { inRate, outRate, specRate });
        }

        public ReturnState DU_Empty(int device, int inPort, float inVolume, float inRate, int outPort, float outVolume, float outRate, int specPort, float specVolume, float specRate)
        {
            return PrepEmpty(device, FUNCTIONS.EMPTY, new[] { inPort, outPort, specPort }, new[] { inVolume, outVolume, specVolume }, new[] { inRate, outRate, specRate });
        }

        public ReturnState GetStopType(int device, ref int stopType)
        {
            var value = stopType;
            var state = Execute(device, FUNCTIONS.GET_STOP_TYPE, (d, c) => d.runCommand(c, ref value));
            stopType = value;
            return state;
        }

        public ReturnState Stirrer(int device, int speed)
        {
            // The bounds are compared directly, as in StirTower, so the limits themselves are
            // accepted.
            if (speed < CVelvivelOEMInterfaceConst.MIN_STIRRERSPEED || speed > CVelvivelOEMInterfaceConst.MAX_STIRRERSPEED)
                return ReturnState.ArgError;
            return Run(device, (FUNCTIONS.STIRRER, c => c.setIntParameter(0, speed)));
        }

        /// <summary>
        /// Writes the tubes of the in (flask), out (tip 1) and spec (tip 2) ports into the wet
        /// parts setup, then runs PREP or EMPTY with the three port rates; the out port is the
        /// outlet. The port that none of the three tubes uses is the one open to air.
        /// </summary>
        private ReturnState PrepEmpty(int device, FUNCTIONS function, int[] ports, float[] volumes, float[] rates)
        {
            // All three rates and all three tube volumes must pass before anything is sent.
            if (!rates.All(IsRate) || !volumes.All(v => In(v, CVelvivelOEMInterfaceConst.MIN_TUBEVOLUME, CVelvivelOEMInterfaceConst.MAX_TUBEVOLUME)))
                return ReturnState.ArgError;

            // Three ports can fill at most three of the numbers 1 to 4, so First always finds a
            // free one. For example, ports 1, 2, 4 give air port 3; ports 5, 6, 7 give 1; and the
            // repeated ports 1, 1, 2 give 3.
            var airPort = Enumerable.Range(1, 4).First(port => !ports.Contains(port));
            return Run(device,
                (FUNCTIONS.SET_PREP_EMPTY, c =>
                {
                    // Setup layout: float 0 is the tube diameter, floats 1 to 3 are the tube
                    // lengths for in, out and spec, ints 0 to 2 are their ports, and int 3 is the
                    // air port.
                    c.setFloatParameter(0, CVelvivelOEMInterfaceConst.TUBE_DIAMETER);
                    for (var i = 0; i < ports.Length; i++)
                    {
                        c.setIntParameter(i, ports[i]);
                        c.setFloatParameter(i + 1, TubeLength(volumes[i]));
                    }
                    c.setIntParameter(3, airPort);
                }),
                (function, c =>
                {
                    // The action step repeats each port with its rate at the same index.
                    for (var i = 0; i < ports.Length; i++)
                    {
                        c.setIntParameter(i, ports[i]);
                        c.setFloatParameter(i, rates[i]);
                    }
                }));
        }

        /// <summary>
        /// Tube length in cm for a volume in µL at the tube diameter in mm: µL over mm² gives mm.
        /// </summary>
        private static float TubeLength(float volume)
        {
            var radius = CVelvivelOEMInterfaceConst.TUBE_DIAMETER / 2;
            // The volume divided by the cross-section π r² gives the length in mm, and dividing by
            // 10 gives cm. With a 2 mm diameter, 1000 µL would give 1000 / 3.1416 ≈ 318.3 mm,
            // about 31.8 cm.
            return (float)(volume / (CVelvivelOEMInterfaceConst.PI * radius * radius) / 10);
        }

        private static bool IsRate(float rate)
        {
            // Every flow rate in this file is bounded by MIN_RATE and MAX_RATE through this check.
            return In(rate, CVelvivelOEMInterfaceConst.MIN_RATE, CVelvivelOEMInterfaceConst.MAX_RATE);
        }
    }
}
