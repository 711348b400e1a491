/*
 * Turns one trade's bars into per-bar float series chosen by a numeric kind code, picks a label
 * from the embedded string table by a flag, and supplies small static projections that each read
 * one field of a SensorSample. Both selectors read `record.Trades[tradeIndex].Bars` and build a
 * new array in bar order on every call, so the callers own the result. The two selectors map the
 * same kind codes to different fields.
 */
using System;
using System.Linq;

namespace ColorPickerUi
{
    internal partial class SampleFeatureExtractor
    {
        /// <summary>
        /// Maps kind 1 to Heading, 2 to Altitude, 3 to Longitude and 4 to Latitude; any other kind,
        /// including 0 or a negative value, falls back to Heading. For example, kind 3 over three
        /// bars yields their three longitudes in bar order. `tradeIndex` must address an existing
        /// trade. A trade with no bars gives an empty array rather than null.
        /// </summary>
        private float[] SelectValues(ScripDetailRecord record, int column, int tradeIndex, int kind)
        {
            float[] quantile1;
            // Every case runs the same projection over the same bars and differs only in the field
            // it reads.
            switch (kind)
            {
                case 1:
                    quantile1 = record.Trades[tradeIndex].Bars.AsEnumerable<SensorSample>().Select<SensorSample, float>((Func<SensorSample, float>) (sample => sample.Heading)).ToArray<float>();
                    break;
                case 2:
                    quantile1 = record.Trades[tradeIndex].Bars.AsEnumerable<SensorSample>().Select<SensorSample, float>((Func<SensorSample, float>) (sample => sample.Altitude)).ToArray<float>();
                    break;
                case 3:
                    quantile1 = record.Trades[tradeIndex].Bars.AsEnumerable<SensorSample>().Select<SensorSample, float>((Func<SensorSample, float>) (sample => sample.Longitude)).ToArray<float>();
                    break;
                case 4:
                    quantile1 = record.Trades[tradeIndex].Bars.AsEnumerable<SensorSample>().Select<SensorSample, float>((Func<SensorSample, float>) (sample => sample.Latitude)).ToArray<float>();
                    break;
                default:
                    quantile1 = record.Trades[tradeIndex].Bars.AsEnumerable<SensorSample>().Select<SensorSample, float>((Func<SensorSample, float>) (sample => sample.Heading)).ToArray<float>();
                    break;
            }
            return quantile1;
        }

        /// <summary>
        /// Uses a different table from SelectValues. Kinds 1 and 5 give Longitude, 2 and 6 give
        /// Latitude, 3 and 7 give Heading, and 4 and 8 give Altitude, so 5–8 repeat 1–4. Any other
        /// kind gives Longitude. The same code therefore selects different fields in the two
        /// methods: kind 1 is Longitude here but Heading in SelectValues. Callers must use the
        /// method whose table matches their codes.
        /// </summary>
        private float[] SelectValuesByKind(ScripDetailRecord record, int column, int tradeIndex, int kind)
        {
            float[] values;
            switch (kind)
            {
                case 1:
                    values = record.Trades[tradeIndex].Bars.AsEnumerable<SensorSample>().Select<SensorSample, float>((Func<SensorSample, float>) (sample => sample.Longitude)).ToArray<float>();
                    break;
                case 2:
                    values = record.Trades[tradeIndex].Bars.AsEnumerable<SensorSample>().Select<SensorSample, float>((Func<SensorSample, float>) (sample => sample.Latitude)).ToArray<float>();
                    break;
                case 3:
                // Kinds 3 and 7 share one branch because they share a field. Kinds 4 and 8 are
                // grouped the same way below.
                case 7:
                    values = record.Trades[tradeIndex].Bars.AsEnumerable<SensorSample>().Select<SensorSample, float>((Func<SensorSample, float>) (sample => sample.Heading)).ToArray<float>();
                    break;
                case 4:
                case 8:
                    values = record.Trades[tradeIndex].Bars.AsEnumerable<SensorSample>().Select<SensorSample, float>((Func<SensorSample, float>) (sample => sample.Altitude)).ToArray<float>();
                    break;
                case 5:
                    values = record.Trades[tradeIndex].Bars.AsEnumerable<SensorSample>().Select<SensorSample, float>((Func<SensorSample, float>) (sample => sample.Longitude)).ToArray<float>();
                    break;
                case 6:
                    values = record.Trades[tradeIndex].Bars.AsEnumerable<SensorSample>().Select<SensorSample, float>((Func<SensorSample, float>) (sample => sample.Latitude)).ToArray<float>();
                    break;
                default:
                    values = record.Trades[tradeIndex].Bars.AsEnumerable<SensorSample>().Select<SensorSample, float>((Func<SensorSample, float>) (sample => sample.Longitude)).ToArray<float>();
                    break;
            }
            return values;
        }

        /// <summary>
        /// A flag of zero reads entry 2483 and any nonzero flag reads entry 2492. The label text
        /// lives in EmbeddedStringTable and does not appear in this source.
        /// </summary>
        private string GetLabel(byte flag)
        {
            string label;
            if (flag == (byte) 0)
                label = EmbeddedStringTable.ReadString(2483);
            else
                label = EmbeddedStringTable.ReadString(2492);
            return label;
        }

        /// <summary>
        /// In the projections below, every X variant returns Longitude, every Y variant returns
        /// Latitude, every Z variant returns Heading and every Index variant returns Id. Switching
        /// between suffixed variants of the same axis does not change the value returned.
        /// </summary>
        private static float ProjectX(SensorSample sample)
        => sample.Longitude;

        private static float ProjectY(SensorSample sample)
        => sample.Latitude;

        private static float ProjectZ(SensorSample sample)
        => sample.Heading;

        /// <summary>
        /// Id is returned as an int and is not converted to float like the coordinates.
        /// </summary>
        private static int ProjectIndex(SensorSample sample)
        => sample.Id;

        private static float ProjectXPrimary(SensorSample sample)
        => sample.Longitude;

        private static float ProjectYPrimary(SensorSample sample)
        => sample.Latitude;

        private static float ProjectZPrimary(SensorSample sample)
        => sample.Heading;

        private static int ProjectIndexPrimary(SensorSample sample)
        => sample.Id;

        private static int ProjectIndexSecondary(SensorSample sample)
        => sample.Id;

        private static float ProjectXSecondary(SensorSample sample)
        => sample.Longitude;

        private static float ProjectYSecondary(SensorSample sample)
        => sample.Latitude;

        private static float ProjectZSecondary(SensorSample sample)
        => sample.Heading;

        private static int ProjectIndexTertiary(SensorSample sample)
        => sample.Id;

        /// <summary>
        /// Ticks stays a long. A float has 24 bits of precision and would round large tick counts.
        /// </summary>
        private static long ProjectTicks(SensorSample sample)
            => sample.Ticks;
        
        private static float ProjectXTertiary(SensorSample sample)
        => sample.Longitude;

        private static float ProjectYTertiary(SensorSample sample)
        => sample.Latitude;

        private static float ProjectZTertiary(SensorSample sample)
        => sample.Heading;

        private static float ProjectXQuaternary(SensorSample sample)
        => sample.Longitude;

        private static float ProjectYQuaternary(SensorSample sample)
        => sample.Latitude;

        private static float ProjectZQuaternary(SensorSample sample)
        => sample.Heading;

        /// <summary>
        /// Has the same body as ProjectTicks.
        /// </summary>
        private static long ProjectTicksSecondary(SensorSample sample)
            => sample.Ticks;

        private static int ProjectIndexQuaternary(SensorSample sample)
        => sample.Id;

        private static float ProjectXQuinary(SensorSample sample)
        => sample.Longitude;

        private static float ProjectYQuinary(SensorSample sample)
        => sample.Latitude;

        private static float ProjectZQuinary(SensorSample sample)
        => sample.Heading;

        /// <summary>
        /// The senary and septenary group adds a weight projection alongside the X, Y and Z
        /// readers.
        /// </summary>
        private static float ProjectZSenary(SensorSample sample)
            => sample.Heading;

        /// <summary>
        /// The weight comes from Altitude. Among these projections, only the two weight readers
        /// expose Altitude.
        /// </summary>
        private static float ProjectWeight(SensorSample sample)
            => sample.Altitude;

        private static float ProjectXSenary(SensorSample sample)
            => sample.Longitude;

        private static float ProjectYSenary(SensorSample sample)
            => sample.Latitude;

        private static float ProjectZSeptenary(SensorSample sample)
            => sample.Heading;

        /// <summary>
        /// Has the same body as ProjectWeight and also returns Altitude.
        /// </summary>
        private static float ProjectWeightSecondary(SensorSample sample)
            => sample.Altitude;

        private static float ProjectXSeptenary(SensorSample sample)
            => sample.Longitude;

        private static float ProjectYSeptenary(SensorSample sample)
            => sample.Latitude;
    }
}
