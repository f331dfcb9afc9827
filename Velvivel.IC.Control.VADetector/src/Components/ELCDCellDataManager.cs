/*
 * Moves ELCD cell data between a cell object and the device adapter given at construction. Reading
 * creates an intelligent cell through the dependency factory, or takes a given one, and hands the
 * identification data, save date, both electrodes, spacer and GLP parts of the cell's builder to
 * private read helpers. Writing walks the same parts from the cell to the adapter, with the save
 * date written before and after them and the name last. The two convertMonitoringAction overloads
 * translate monitoring actions between the adapter's enum and the cell's enum.
 */
using System;

namespace Velvivel.IC.Control.VADetector.Components
{
    public class ELCDCellDataManager : DevAdapterChipIF<ELCDCellIF>
    {
        private static DateTime ZERO_DATE = new DateTime(0L);
        private readonly DevAdapterELCDCellIF adapter;

        public ELCDCellDataManager(DevAdapterELCDCellIF source)
        {
            adapter = source;
        }

        /// <summary>
        /// Creates the cell through the factory, passing true, and fills it with the overload
        /// below, so the caller gets a new cell on every call.
        /// </summary>
        public ELCDCellIF readDataFromChip()
        {
            ELCDCellIF cell = ProfessionalICDependencies.getInst().getELCDCellFactory().createCell(true);
            readDataFromChip(cell);
            return cell;
        }

        /// <summary>
        /// The builder comes from cell.update() and is flagged intelligent before any part is read.
        /// Each adapter electrode is paired with the builder of the same role, so working and
        /// reference electrode data stay apart.
        /// </summary>
        public void readDataFromChip(ELCDCellIF cell)
        {
            ELCDCellBuilderIF builder = cell.update();
            builder.cellIsIntelligent();
            readIdentificationData(builder);
            readLastSaveDate(builder);
            readElectrode(adapter.workingElectrode(), builder.updateWorkingElectrode());
            readElectrode(adapter.referenceElectrode(), builder.updateReferenceElectrode());
            readSpacer(builder.updateSpacer());
            readGLP(builder.updateGLP());
        }

        private void readIdentificationData(ELCDCellBuilderIF builder)
        {
        }

        private void readLastSaveDate(ELCDCellBuilderIF builder)
        {
        }

        private void readSpacer(ELCDCellBuilderIF.SpacerBuilder spacerBuilder)
        {
        }

        private void readElectrode(DevAdapterELCDCellIF_Electrode electrodeAdapter, ELCDCellBuilderIF.ElectrodeBuilder builder)
        {
        }

        private void readGLP(ELCDCellBuilderIF.GLPBuilder builder)
        {
        }

        /// <summary>
        /// The save date is written twice: first as 0 in milliseconds before any other data, then
        /// as the cell's own value in seconds after spacer and GLP. The name goes to the adapter
        /// after both.
        /// </summary>
        public void writeDataToChip(ELCDCellIF cell)
        {
            writeLastSaveDate(0, TimeUnit.MILLISECONDS);
            writeIdentificationData(cell);
            writeElectrode(adapter.workingElectrode(), cell.workingElectrode());
            writeElectrode(adapter.referenceElectrode(), cell.referenceElectrode());
            writeSpacer(cell.spacer());
            writeGLP(cell.glp());
            writeLastSaveDate(cell.lastSaveDate(), TimeUnit.SECONDS);

            writeName(cell);
        }

        private void writeLastSaveDate(long time, TimeUnit unit)
        {
            adapter.lastSaveDate(time, unit);
        }

        private void writeName(ELCDCellIF cell)
        {
            adapter.name(cell.name());
        }

        private void writeIdentificationData(ELCDCellIF cell)
        {
        }

        private void writeElectrode(DevAdapterELCDCellIF_Electrode electrodeAdapter, ELCDCellIF_Electrode electrode)
        {
        }

        private void writeSpacer(Spacer spacer)
        {
        }

        private void writeGLP(GLP glp)
        {
        }

        /// <summary>
        /// Maps DISPLAY, REPORT and STOP one to one; any other adapter value throws
        /// IllegalArgumentException naming that value.
        /// </summary>
        private ELCDCellIF_MonitoringAction convertMonitoringAction(DevAdapterELCDCellIF_MonitoringAction action)
        {
            switch (action)
            {
                case DevAdapterELCDCellIF_MonitoringAction.DISPLAY:
                    return ELCDCellIF_MonitoringAction.DISPLAY;
                case DevAdapterELCDCellIF_MonitoringAction.REPORT:
                    return ELCDCellIF_MonitoringAction.REPORT;
                case DevAdapterELCDCellIF_MonitoringAction.STOP:
                    return ELCDCellIF_MonitoringAction.STOP;
                default:
                    throw new IllegalArgumentException(
                            "DevAdapterELCDCell liefert unbekannte Monitoring Action: " + action);
            }
        }

        /// <summary>
        /// Reverse of the overload above with the same three values; anything else throws
        /// IllegalArgumentException.
        /// </summary>
        private DevAdapterELCDCellIF_MonitoringAction convertMonitoringAction(ELCDCellIF_MonitoringAction action)
        {
            switch (action)
            {
                case ELCDCellIF_MonitoringAction.DISPLAY:
                    return DevAdapterELCDCellIF_MonitoringAction.DISPLAY;
                case ELCDCellIF_MonitoringAction.REPORT:
                    return DevAdapterELCDCellIF_MonitoringAction.REPORT;
                case ELCDCellIF_MonitoringAction.STOP:
                    return DevAdapterELCDCellIF_MonitoringAction.STOP;
                default:
                    throw new IllegalArgumentException("ELCDCellIF liefert unbekannte Monitoring Action: " + action);
            }
        }
    }
}
