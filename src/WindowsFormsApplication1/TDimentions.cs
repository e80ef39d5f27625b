/*
 * Converts flow and pressure values between units named by text labels, and finds a label's
 * position in the unit lists. Any2Any first brings the input to a base unit (л/с for flow,
 * м.вод.ст for pressure) and then scales it to the requested unit. Flow conversions to or from
 * cubic metres use the Ro value of a CModel.App built for the given temperature.
 */
namespace WindowsFormsApplication1
{
    public class TDimentions
    {
        public string CurrentDimDischarge = "л/с", CurrentDimPressure = "м.вод.ст";
        /// <summary>
        /// The order of this array sets the indices that DischargeIndex returns.
        /// </summary>
        public string[] Discharge = new string[] {"л/с", "л/ч", "м3/с", "м3/ч" };
        public string Discharge_KilloPerSec = "л/с", Discharge_KilloPerHour = "л/ч", 
            Discharge_Metre3PerSec = "м3/с", Discharge_Metre3PerHour = "м3/ч";
        public string[] Pressure = new string[] { "м.вод.ст", "ат", "атм", "Па", "кПа", "МПа" };
        public string Pressure_MetreH2O = "м.вод.ст", Pressure_AT = "ат", Pressure_ATM = "атм", Pressure_Pa = "Па", Pressure_kPa = "кПа", Pressure_MPa = "МПа";

        public double Any2Any(double number, string unitIn, string unitOut, double T = 10)
        {
            var model = new CModel.App();
            model.Temperature = T;
            double ro = model.Ro;

            // Each step rewrites unitIn so that the next if picks it up, which is why the order
            // matters: м3/ч becomes м3/с and then л/с.
            if (unitIn == Discharge_Metre3PerHour) { number /= 3600; unitIn = Discharge_Metre3PerSec; }
            if (unitIn == Discharge_Metre3PerSec) { number *= ro; unitIn = Discharge_KilloPerSec; }

            if (unitIn == Discharge_KilloPerHour) { number /= 3600; unitIn = Discharge_KilloPerSec; }
            if (unitIn == Discharge_KilloPerSec)
            {
                if (unitOut == Discharge_KilloPerSec) return number;
                if (unitOut == Discharge_KilloPerHour) return number * 3600;
                if (unitOut == Discharge_Metre3PerSec) return number / ro;
                if (unitOut == Discharge_Metre3PerHour) return (number / ro) * 3600;
           }

            if (unitIn == Pressure_MPa) { number *= 1000; unitIn = Pressure_kPa; }
            if (unitIn == Pressure_kPa) { number *= 1000; unitIn = Pressure_Pa; }
            if (unitIn == Pressure_Pa) { number /= 9806.65; unitIn = Pressure_MetreH2O; }
            if (unitIn == Pressure_ATM) { number /= 0.0967841; unitIn = Pressure_MetreH2O; }
            // Example: 2 ат gives 2 / 0.1 = 20 м.вод.ст, and asking for кПа then gives 20 *
            // 9806.65 / 1000 = 196.133.
            if (unitIn == Pressure_AT) { number /= 0.1; unitIn = Pressure_MetreH2O; }
            if (unitIn == Pressure_MetreH2O)
            {
                if (unitOut == Pressure_MetreH2O) return number;
                if (unitOut == Pressure_AT) return number * 0.1;
                if (unitOut == Pressure_ATM) return number * 0.0967841;
                if (unitOut == Pressure_Pa) return number * 9806.65;
                if (unitOut == Pressure_kPa) return (number * 9806.65) / 1000;
                if (unitOut == Pressure_MPa) return (number * 9806.65) / 1000 / 1000; 
            }

            // Reached for an unknown label or a flow-to-pressure pair, which return 0 rather than
            // raising an error.
            return 0;
        }

        /// <summary>
        /// Linear search with exact ordinal string equality that returns the first match, so м3/с
        /// gives 2; an absent label gives -1.
        /// </summary>
        public int DischargeIndex(string DischargeName)
        {
            for (int i = 0; i < Discharge.Length; i ++)
                if (Discharge[i] == DischargeName) return i;
            return -1;
        }

        /// <summary>
        /// Same search over Pressure, so кПа gives 4.
        /// </summary>
        public int PressureIndex(string PressureName)
        {
            for (int i = 0; i < Pressure.Length; i++)
                if (Pressure[i] == PressureName) return i;
            return -1;
        }

    }
}
