/*
 * Writes pipeline and offshore power cable inputs into an opex spreadsheet. Each method walks the
 * project's components and skips those with GhostedOpex set. For each remaining match it writes a
 * block of labelled rows and gives the key value cells numbered defined names, so other formulas
 * can refer to them by name. Both methods move the shared row cursor iRow forward by ref and
 * increase the class counters _noPipelines and _noPowerCables, so numbering carries on from
 * whatever those counters hold at the time of the call.
 */
using FarPoint.Win.Spread;
using RalnoTo.Questor.Core;
using RalnoTo.Questor.Domain.Component;
using RalnoTo.Questor.Domain.Project;

namespace RalnoTo.Questor.Domain.Opex;

public sealed partial class OpexOffshore : OpexBase
{
    private void GetPipelinesData(SheetView OpexSheet, ref int iRow)
    {
        foreach (QFieldDevComponent item in ((QProject)_project).Components)
        {
            if (item.ComponentType == ComponentType.Pipeline && !item.GhostedOpex)
            {
                // The counter goes up before it is used, so labels and name suffixes carry on from
                // its current value. For example, from 0 the first pipeline becomes "Pipeline 1"
                // with names such as "P_Name_1".
                _noPipelines++;
                Pipeline pipeline = (Pipeline)item;
                // Skipping two rows leaves one blank row before the header. Each later field row
                // then moves down with ++iRow.
                iRow += 2;
                OpexSheet.Cells[iRow, 0].Value = "Pipeline " + _noPipelines;
                OpexSheet.Cells[iRow, 0].StyleName = "LcTxtBold";
                OpexSheet.Cells[++iRow, 1].Value = "Name";
                OpexSheet.Cells[iRow, 2].Value = "";
                OpexSheet.Cells[iRow, 3].Value = pipeline.Alias;
                OpexSheet.AddCustomName("P_Name_" + _noPipelines, OpexSheet.Cells[iRow, 3].ToString(), 0, 0);
                OpexSheet.Cells[iRow, 5].Value = "ID";
                OpexSheet.Cells[iRow, 6].Value = pipeline.ID;
                OpexSheet.Cells[iRow, 6].StyleName = "EdText";
                // The ID cell gets a defined name built from the "P" prefix and the pipeline
                // number, which parallels the "PC" prefix used for power cables.
                string componentIdDefinedName = GetComponentIdDefinedName("P", _noPipelines);
                OpexSheet.AddCustomName(componentIdDefinedName, OpexSheet.Cells[iRow, 6].ToString(), 0, 0);
                OpexSheet.Cells[++iRow, 1].Value = "Present";
                OpexSheet.Cells[iRow, 6].Value = 1;
                OpexSheet.Cells[iRow, 6].StyleName = "EdNo2dp";
                // The Present name spans columns 6 to _fieldLife + 5, which is _fieldLife columns.
                // For example, a _fieldLife of 20 covers columns 6 through 25.
                OpexSheet.AddCustomName("P_Present_" + _noPipelines, OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString(), 0, 0);
                // This copies the 1 in column 6 rightwards over the other _fieldLife - 1 columns,
                // so the whole named range starts out filled.
                OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
                // This runs after the fill, so the fill does not overwrite whatever it writes into
                // this row.
                SetComponentPresentValues(ComponentType.Pipeline, pipeline.ID, iRow);
                OpexSheet.Cells[++iRow, 1].Value = "Length";
                OpexSheet.Cells[iRow, 2].Value = "km";
                OpexSheet.Cells[iRow, 3].Value = pipeline.Properties["Length"].ToDouble(QUnitID.Km);
                OpexSheet.AddCustomName("P_Length_" + _noPipelines, OpexSheet.Cells[iRow, 3].ToString(), 0, 0);
                // The flow type enum is stored as its integer value, which is why the unit column
                // reads "[enum]".
                int flowType = (int)((IComponentPipeline)pipeline).FlowType();
                OpexSheet.Cells[++iRow, 1].Value = "FlowType";
                OpexSheet.Cells[iRow, 2].Value = "[enum]";
                OpexSheet.Cells[iRow, 3].Value = flowType;
                OpexSheet.AddCustomName("P_FlowType_" + _noPipelines, OpexSheet.Cells[iRow, 3].ToString(), 0, 0);
                OpexSheet.Cells[++iRow, 1].Value = "Material";
                OpexSheet.Cells[iRow, 3].Value = pipeline.Properties["Material"].ToInt();
                OpexSheet.AddCustomName("P_Material_" + _noPipelines, OpexSheet.Cells[iRow, 3].ToString(), 0, 0);
                OpexSheet.Cells[++iRow, 1].Value = "CAPEX";
                // Column 2 gets a currency formula, while column 3 holds the pipeline's root cost
                // value.
                SetSpreadFormula(OpexSheet.Cells[iRow, 2], "Curr");
                OpexSheet.Cells[iRow, 3].Value = ((IQCostEngine)pipeline).RootCostValue.CostValue;
                OpexSheet.AddCustomName("P_CAPEX_" + _noPipelines, OpexSheet.Cells[iRow, 3].ToString(), 0, 0);
            }
        }
        // This trailing row is written even when no pipeline matched. Its length is fixed at 0
        // under the name gasgasinjlength_km.
        iRow++;
        OpexSheet.Cells[++iRow, 1].Value = "Gas/Gas injection length";
        OpexSheet.Cells[iRow, 2].Value = "km";
        OpexSheet.Cells[iRow, 3].Value = 0;
        OpexSheet.AddCustomName("gasgasinjlength_km", OpexSheet.Cells[iRow, 3].ToString(), 0, 0);
    }

    private void GetPowerCablesData(SheetView OpexSheet, ref int iRow)
    {
        foreach (QFieldDevComponent item in ((QProject)_project).Components)
        {
            // The pattern match both filters and casts. Unlike pipelines, power cables are picked
            // by interface rather than by ComponentType.
            if (item.GhostedOpex || !(item is IComponentPowerCableOffshore componentPowerCableOffshore))
            {
                continue;
            }

            _noPowerCables++;
            iRow += 2;
            OpexSheet.Cells[iRow, 0].Value = "Power cable " + _noPowerCables;
            OpexSheet.Cells[iRow, 0].StyleName = "LcTxtBold";
            OpexSheet.Cells[++iRow, 1].Value = "Name";
            OpexSheet.Cells[iRow, 2].Value = "";
            OpexSheet.Cells[iRow, 3].Value = item.Alias;
            OpexSheet.AddCustomName("PC_Name_" + _noPowerCables, OpexSheet.Cells[iRow, 3].ToString(), 0, 0);
            OpexSheet.Cells[iRow, 5].Value = "ID";
            OpexSheet.Cells[iRow, 6].Value = item.ID;
            OpexSheet.Cells[iRow, 6].StyleName = "EdText";
            string componentIdDefinedName = GetComponentIdDefinedName("PC", _noPowerCables);
            OpexSheet.AddCustomName(componentIdDefinedName, OpexSheet.Cells[iRow, 6].ToString(), 0, 0);
            OpexSheet.Cells[++iRow, 1].Value = "Present";
            OpexSheet.Cells[iRow, 6].Value = 1;
            OpexSheet.Cells[iRow, 6].StyleName = "EdNo2dp";
            OpexSheet.AddCustomName("PC_Present_" + _noPowerCables, OpexSheet.Cells[iRow, 6, iRow, _fieldLife + 5].ToString(), 0, 0);
            OpexSheet.FillRange(iRow, 6, 1, 1, _fieldLife - 1, FillDirection.Right);
            // This passes the power cable component type, so presence is handled apart from
            // pipelines that share the same helper.
            SetComponentPresentValues(ComponentType.PowerCableOffshore, item.ID, iRow);
            OpexSheet.Cells[++iRow, 1].Value = "Length";
            OpexSheet.Cells[iRow, 2].Value = "km";
            OpexSheet.Cells[iRow, 3].Value = componentPowerCableOffshore.CableLength_km;
            OpexSheet.AddCustomName("PC_Length_" + _noPowerCables, OpexSheet.Cells[iRow, 3].ToString(), 0, 0);
            // Power cable blocks have no FlowType or Material rows, so each block ends with the
            // CAPEX row. No trailing row follows the loop.
            OpexSheet.Cells[++iRow, 1].Value = "CAPEX";
            SetSpreadFormula(OpexSheet.Cells[iRow, 2], "Curr");
            OpexSheet.Cells[iRow, 3].Value = ((IQCostEngine)item).RootCostValue.CostValue;
            OpexSheet.AddCustomName("PC_CAPEX_" + _noPowerCables, OpexSheet.Cells[iRow, 3].ToString(), 0, 0);
        }
    }
}
