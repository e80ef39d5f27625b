using System;

namespace ModelExample
{
    /// <summary>
    /// Calls the two libraries as a COM client would: the pipe's values come from text through
    /// CConvertTo, then CModel computes a pipe laid in a box and a pump.
    /// </summary>
    static class Program
    {
        static void Main()
        {
            Console.OutputEncoding = new System.Text.UTF8Encoding(false);
            CConvertTo.App convert = new CConvertTo.App();
            // Outer diameter (mm), length (m), wall (mm) and flow (kg/s), with a decimal comma.
            double[] pipe = convert.StringToDouble(convert.StringToArray("219; 1000; 6; 12,5", ';'));
            double q = pipe[3];

            CModel.App model = new CModel.App();
            model.Temperature = 90;
            model.Eps = 0.000001;
            model.Limit = 20;
            model.SetMethod(3);
            model.AddPipe(1, pipe[0], pipe[1], 0, pipe[2]);
            // Insulation 60 mm, box 1,5 m deep in soil at 5 °C.
            model.AddBox(0, 0.04, 0.0002, 60, 1.5, 1.5, 5, 1);
            // Pump head 50 - x - 0,1 x|x| (m).
            model.AddPump(50, -1, -0.1, 0);

            model.Link = 0;
            double y = model.Y(q);
            Console.WriteLine("Потеря напора при расходе {0} кг/с: {1} м.вод.ст", q, Math.Round(y, 5));
            Console.WriteLine("Расход по этой потере напора: {0} кг/с", Math.Round(model.X(y), 5));
            Console.WriteLine("Температура воды после трубы: {0} °C (на входе {1} °C)", Math.Round(model.Tk(q), 3), model.Temperature);

            model.Link = 1;
            Console.WriteLine("Расход насоса при напоре 30 м: {0} кг/с", Math.Round(model.X(30), 5));
        }
    }
}
