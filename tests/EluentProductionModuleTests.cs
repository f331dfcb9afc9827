/*
 * Each test drives one EluentLevelSensorWorker built without a control. It sets the worker's
 * properties, puts it in a production step and calls ProcessEluentProductionSteps once per step.
 * It then checks the step the worker lands in, the volume it has added up, or the error it reports
 * through StatusChanged.
 */
using System.Collections.Generic;
using Velvivel.IC.Control.Interfaces;
using Velvivel.IC.EluentProductionModule.Data;
using Velvivel.IC.Method.Instruments.MSBDevices;
using Xunit;
using Steps = Velvivel.IC.EluentProductionModule.Data.EluentLevelSensorWorker.EluentProductionSteps;

namespace Velvivel.IC.Tests
{
    /// <summary>
    /// Eluent production module (Velvivel.IC.EluentProductionModule): in Empty mode batches of one cylinder volume are made until
    /// the eluent volume is reached; a dosing unit that cannot be set up halts production.
    /// </summary>
    public class EluentProductionModuleTests
    {
        [Fact]
        public void EmptyModeRepeatsBatchesUntilTheEluentVolumeIsReached()
        {
            // A cylinder volume of 10 against an eluent volume of 25 means that two batches are
            // not enough and a third batch passes the target.
            var worker = new EluentLevelSensorWorker(null)
            {
                Active = true,
                ProductionMode = EluentLevelSensorWorker.EluentProductionMode.Empty,
                DosingDevice = new Dosino { Volume = 10 },
                EluentVolume = 25
            };
            // Each entry is the step name left by one call, so the joined list shows the path
            // through the batches.
            var steps = new List<string>();

            for (int batch = 0; batch < 3; batch++)
            {
                // Each pass restarts at END_PRODUCTION_STEP so that a single call completes
                // exactly one batch and decides what follows it.
                worker.ProductionStep = Steps.END_PRODUCTION_STEP;
                worker.ProcessEluentProductionSteps();
                steps.Add(worker.ProductionStep.ToString());
            }

            // Batch one reaches 10 and batch two reaches 20; both go back to EJECTING for another
            // batch. Batch three reaches 30, which is at least 25, so the wait starts instead.
            Assert.Equal("EJECTING EJECTING ELUENTPRODUCTION_WAITTIME_STARTED", string.Join(" ", steps));
            // The total counts whole cylinder volumes, so it ends at 30 and not at the 25 asked
            // for.
            Assert.Equal(30f, worker.TotalVolume);
        }

        [Fact]
        public void DeterminationStartedDuringTheWaitHoldsBatchesAfterIt()
        {
            // A waiting time of 0 lets the wait end on the first call, so the determination flag
            // is acted on at once.
            var worker = new EluentLevelSensorWorker(null)
            {
                Active = true,
                ProductionMode = EluentLevelSensorWorker.EluentProductionMode.Empty,
                DosingDevice = new Dosino { Volume = 10 },
                WaitingTime = 0,
                ProductionStep = Steps.ELUENTPRODUCTION_WAITING
            };

            // a determination starts while the batch still waits: it is applied when the wait ends
            worker.DeterminationRunning = true;
            worker.ProcessEluentProductionSteps();

            // When the wait ends with a determination running, the worker goes to IDLE instead of
            // starting another batch.
            Assert.Equal(Steps.IDLE, worker.ProductionStep);
            // The flag is left set; clearing it is not the worker's job.
            Assert.True(worker.DeterminationRunning);
        }

        [Fact]
        public void DosingUnitThatCannotBeSetUpHaltsProduction()
        {
            // Without a control the dosing unit cannot be initialised.
            var worker = new EluentLevelSensorWorker(null) { Active = true, DosingDevice = new Dosino { Volume = 10 } };
            var errors = new List<object>();
            // Only status changes on the error item are collected, and other status traffic is
            // ignored.
            worker.StatusChanged += (device, index, itemID, value, type) =>
            {
                if (itemID == DeviceProperty.EluentProductionModuleStateError)
                {
                    errors.Add(value);
                }
            };

            // Starting at EJECTING makes the worker set up the dosing unit, and that fails here
            // because there is no control.
            worker.ProductionStep = Steps.EJECTING;
            worker.ProcessEluentProductionSteps();

            // UNKNOWN is where production halts, and exactly one error text is expected with it.
            Assert.Equal(Steps.UNKNOWN, worker.ProductionStep);
            Assert.Equal("InitDosingDevice Failed", Assert.Single(errors));
        }
    }
}
