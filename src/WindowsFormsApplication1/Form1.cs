/*
 * Computes pipe flow on two tabs around one shared hydraulic model. On the head-loss tab, Calc0
 * takes diameter, length, temperature, pipe standard and formula, plus whichever of flow, velocity
 * or head loss is selected, and derives the other two. On the outflow tab, Calc1 derives velocity
 * and flow from the head, the opening diameter and the discharge coefficient. dim0 and dim1 keep
 * the unit currently shown on each tab, so the unit handlers convert the displayed values before
 * storing the new unit. Form1_Shown must run first: it fills the lists and then attaches the
 * recalculation handlers.
 */
using System;
using System.Windows.Forms;

namespace WindowsFormsApplication1
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// dim0 serves the head-loss tab and dim1 the outflow tab; their CurrentDim fields always
        /// name the unit the matching text box is currently shown in.
        /// </summary>
        TDimentions dim0 = new TDimentions();
        TDimentions dim1 = new TDimentions();
        /// <summary>
        /// Both calculations call Clear and then add a single pipe before querying, so neither
        /// relies on pipes left by the other.
        /// </summary>
        public CModel.App model = new CModel.App();
        CConvertTo.App convert = new CConvertTo.App();

        public Form1()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The unit lists are filled and given a selection before 554–558 read SelectedItem, which
        /// would be null on an empty list; setting SelectedIndex here already raises the unit
        /// handlers wired in the designer.
        /// </summary>
        private void Form1_Shown(object sender, EventArgs e)
        {
            model.Eps = 0.000001;
            model.SetMethod(3);
            model.Limit = 20;
            model.Temperature = 10;

            foreach (string d in dim0.Discharge) { comboBoxQdim.Items.Add(d); comboBoxQdim1.Items.Add(d); }
            this.comboBoxQdim.SelectedIndex = 0;
            this.comboBoxQdim1.SelectedIndex = 0;

            this.comboBoxVdim.Items.Add("м/с");
            this.textBoxV.Text = "0";
            this.comboBoxVdim.SelectedIndex = 0;

            foreach (string d in dim0.Pressure) { comboBoxHdim.Items.Add(d); comboBoxHodim.Items.Add(d); }
            this.comboBoxHdim.SelectedIndex = 0;
            this.comboBoxHodim.SelectedIndex = 0;

            dim0.CurrentDimDischarge = this.comboBoxQdim.SelectedItem.ToString();
            dim0.CurrentDimPressure = this.comboBoxHdim.SelectedItem.ToString();

            dim1.CurrentDimDischarge = this.comboBoxQdim1.SelectedItem.ToString();
            dim1.CurrentDimPressure = this.comboBoxHodim.SelectedItem.ToString();

            this.comboBoxStandart.DataSource = new Item[] {
                new Item{ id=1 , Name ="Стальные электросварные прямошовные (ГОСТ 10704-91)" },
                new Item{ id=2 , Name ="Чугунные напорные с раструбными соединениями (ГОСТ 9583-75)"},
                new Item{ id=3 , Name ="Асбестоцементные напорные Тип 1,2,3 (ГОСТ 539-80)" },
                new Item{ id=6 , Name ="Полиэтиленовые ПЭ 32,63,80,100 (ГОСТ 18599-2001)"},
                new Item{ id=10, Name ="Железобетонные напорные со стальным сердечником (ГОСТ 26819-86)"},
                new Item{ id=11, Name ="Стальные бесшовные горячедеформированные (ГОСТ 8732-78)"},
                new Item{ id=12, Name ="Стальные бесшовные холоднодеформированные (ГОСТ 8734-75)"},
                new Item{ id=13, Name ="Чугунные высокопрочные с шаровидным графитом (ТУ 14-161-183-2000)"},
                new Item{ id=14, Name ="Стальные водогазопроводные (ГОСТ 3262-75)"},
                new Item{ id=15, Name ="Стальные электросварные со спиральным швом (ГОСТ 8696-74)"},
                new Item{ id=16, Name ="Трубы стеклянные (ГОСТ 8894-86)"},
                new Item{ id=17, Name ="Железобетонные напорные виброгидропрессованные (ГОСТ 12586.1-83 1994)"},
                new Item{ id=18, Name ="Трубы стеклопластиковые (ТУ 2296-011-26598466-96)"},
                new Item{ id=19, Name ="Стеклопластиковые (ТУ 2296-250-24046478-95 и ТУ 2296-366-05761910-2002)"},
                new Item{ id=20, Name ="ПВХ-О (ориентированный непластифицированный поливинилхлорид) (ГОСТ Р 56927-16)"},
                new Item{ id=21, Name ="Полипропиленовые"},
            };
            this.comboBoxStandart.DisplayMember = "Name";

            this.comboBoxStandart.SelectedIndex = 0;
            // The handler is attached only after the data source and selection are set, because
            // Calc0 casts comboBoxFormula.SelectedItem, which is still empty at this point.
            this.comboBoxStandart.SelectedIndexChanged += new System.EventHandler(this.comboBox_SelectedIndexChanged);

            this.comboBoxFormula.DataSource = new Item[] {
                new Item{ id=1 ,Name="Ф.А. Шевелёва (СНИП 2.04.02-84* п.10.2)"},
                new Item{ id=2 ,Name="Ф.А. Шевелёва (СНИП 2.04.02-84* п.10.5)"},
                new Item{ id=3 ,Name="Кольбрука-Уайта"},
                new Item{ id=4 ,Name="А.Д. Альтшуля"},
                new Item{ id=5 ,Name="Шифринсона"},
                new Item{ id=9 ,Name="Хазена-Вильямса"},
                new Item{ id=10,Name="Блазиуса"},
                new Item{ id=13,Name="Черчилля"},
            };
            this.comboBoxFormula.DisplayMember = "Name";
            this.comboBoxFormula.SelectedIndex = 0;
            this.comboBoxFormula.SelectedIndexChanged += new System.EventHandler(this.comboBox_SelectedIndexChanged);

            // Selecting an entry here goes through the designer-wired
            // comboBoxFo_SelectedIndexChanged, so Calc1 fills the outflow tab without an explicit
            // call.
            this.comboBoxFo.DataSource = new string[] { "Н.Е. Жуковского", "А.Д. Альтшуля", "вручную" };
            this.comboBoxFo.SelectedIndex = 0;

            Calc0();
        }


        /// <summary>
        /// Treats the checked radio button's box as input. It converts that value to
        /// Discharge_KilloPerSec or Pressure_MetreH2O for the model, then converts the results back
        /// to the selected display units, rounded to 5 decimals. Velocity stays in m/s with no
        /// conversion. A diameter or length of zero or less skips the model and marks the derived
        /// boxes with the error text.
        /// </summary>
        void Calc0()
        {
            double d = convert.toDbl(textBoxDv.Text);
            double L = convert.toDbl(textBoxL.Text);
            double t = convert.toDbl(textBoxT.Text);

            model.SetFormula((comboBoxFormula.SelectedItem as Item).id);

            model.Clear();
            model.AddPipe((comboBoxStandart.SelectedItem as Item).id, d, L, 0, 0, checkBoxOld.Checked, 0, 0, 0, 0, 0);
            model.Link = 0;
            model.Temperature = t;

            if (d > 0 && L > 0)
            {
                double Q = 0;
                double h = 0;
                double v = 0;

                if (radioButtonQ.Checked)
                    if (convert.tryToDbl(textBoxQ.Text, out Q))
                    {
                        // Discharge conversions take the temperature t, so a mass-based unit, if
                        // dim0 offers one, can depend on it; the pressure conversion at 632 passes
                        // none.
                        Q = dim0.Any2Any(Q, dim0.CurrentDimDischarge, dim0.Discharge_KilloPerSec, t);
                        v = model.V(Q);
                        this.textBoxV.Text = (Math.Round(v, 5)).ToString();

                        // A zero flow leaves h at 0 and skips the call to Y.
                        if (Q != 0) h = model.Y(Q);
                        this.textBoxh.Text = (Math.Round(dim0.Any2Any(h, dim0.Pressure_MetreH2O, dim0.CurrentDimPressure), 5)).ToString();

                    }
                    else { this.textBoxh.Text = "Ошибка"; this.textBoxV.Text = "Ошибка"; }

                else if (radioButtonV.Checked)
                    if (convert.tryToDbl(textBoxV.Text, out v))
                    {
                        // Xv turns the velocity back into flow in the model's internal unit, and
                        // the head loss is then computed from that flow as in the flow branch.
                        Q = model.Xv(v);
                        if (Q != 0) h = model.Y(Q);

                        this.textBoxQ.Text = (Math.Round(dim0.Any2Any(Q, dim0.Discharge_KilloPerSec, dim0.CurrentDimDischarge, t), 5)).ToString();
                        this.textBoxh.Text = (Math.Round(dim0.Any2Any(h, dim0.Pressure_MetreH2O, dim0.CurrentDimPressure), 5)).ToString();
                    }
                    else { this.textBoxQ.Text = "Ошибка"; this.textBoxh.Text = "Ошибка"; }


                else if (radioButtonh.Checked)
                    if (convert.tryToDbl(textBoxh.Text, out h))
                    {
                        // A head loss of 0 leaves Q at 0, so both the displayed flow and V(0) come
                        // from a zero flow.
                        h = dim0.Any2Any(h, dim0.CurrentDimPressure, dim0.Pressure_MetreH2O,t);
                        if (h != 0) Q = model.X(h);
                        this.textBoxQ.Text = (Math.Round(dim0.Any2Any(Q, dim0.Discharge_KilloPerSec, dim0.CurrentDimDischarge, t), 5)).ToString();

                        v = model.V(Q);
                        this.textBoxV.Text = (Math.Round(v, 5)).ToString();
                    }

                    else { this.textBoxQ.Text = "Ошибка"; this.textBoxV.Text = "Ошибка"; }

            }
            else
            {
                // Only the derived boxes show the error; the box being typed into keeps the user's
                // text so it can be corrected.
                if (radioButtonQ.Checked) { this.textBoxh.Text = "Ошибка"; this.textBoxV.Text = "Ошибка"; }
                if (radioButtonV.Checked) { this.textBoxQ.Text = "Ошибка"; this.textBoxh.Text = "Ошибка"; }
                if (radioButtonh.Checked) { this.textBoxQ.Text = "Ошибка"; this.textBoxV.Text = "Ошибка"; }
            }
        }

        /// <summary>
        /// When the formula list selects e_Jukovskii or e_Altshul, the coefficient comes from
        /// mu_PourOut and overwrites textBoxMu; otherwise the typed value is used. The head is
        /// converted to Pressure_Pa, not to metres of water as on the other tab. Vh gives the
        /// velocity, and Xv then gives the flow for the opening's diameter. Unlike Calc0, the
        /// results are not rounded.
        /// </summary>
        void Calc1()
        {
            double Do = convert.toDbl(textBoxDo.Text);
            double mu = 0;
            double Ho = 0;

            if ((comboBoxFo.SelectedIndex == model.e_Jukovskii) || (comboBoxFo.SelectedIndex == model.e_Altshul))
                textBoxMu.Text = (model.mu_PourOut((byte)comboBoxFo.SelectedIndex)).ToString();

            mu = convert.toDbl(textBoxMu.Text);

            model.Clear();
            // The standard id is fixed at 1 and the length at 0; only the diameter Do is taken
            // from the user.
            model.AddPipe(1, Do, 0, 0, 0, false, 0, 0, 0, 0, 0);
            model.Link = 0;

            // A head that fails to parse, or a diameter or coefficient of zero or less, sends both
            // outputs to the error text.
            if ((Do > 0) && (mu > 0) && convert.tryToDbl(textBoxHo.Text, out Ho))
            {
                Ho = dim1.Any2Any(Ho, dim1.CurrentDimPressure, dim1.Pressure_Pa);


                double v= model.Vh(Ho, mu);
                this.textBoxVo.Text = v.ToString();
                double Q = model.Xv(v);
                this.textBoxQo.Text = (dim1.Any2Any(Q, dim1.Discharge_KilloPerSec, dim1.CurrentDimDischarge)).ToString();
            }
            else
            {
                this.textBoxQo.Text = "Ошибка";
                this.textBoxVo.Text = "Ошибка";
            }
        }


        /// <summary>
        /// Each radio handler sets all three boxes without reading Checked, so it does the same
        /// whether its button was just checked or just unchecked. Only the input quantity's box is
        /// left editable.
        /// </summary>
        private void radioButton1_CheckedChanged(object sender, EventArgs e)
        {
            this.textBoxQ.Enabled = true;
            this.textBoxV.Enabled = false;
            this.textBoxh.Enabled = false;
        }

        private void radioButton2_CheckedChanged(object sender, EventArgs e)
        {
            this.textBoxQ.Enabled = false;
            this.textBoxV.Enabled = true;
            this.textBoxh.Enabled = false;
        }

        private void radioButton3_CheckedChanged(object sender, EventArgs e)
        {
            this.textBoxQ.Enabled = false;
            this.textBoxV.Enabled = false;
            this.textBoxh.Enabled = true;
        }


        /// <summary>
        /// The order matters: the text is converted from the stored unit to the newly selected one,
        /// and only then is the new unit stored. Swapping the two lines would convert from the new
        /// unit to itself. Calc0 is not called; the value is converted in place.
        /// </summary>
        private void comboBoxQdim_SelectedIndexChanged(object sender, EventArgs e)
        {
            double t = convert.toDbl(textBoxT.Text);
            
            if (this.textBoxQ.Text != "Ошибка") this.textBoxQ.Text = (Math.Round(dim0.Any2Any(convert.toDbl(this.textBoxQ.Text), dim0.CurrentDimDischarge, this.comboBoxQdim.SelectedItem.ToString(), t), 5)).ToString();
            dim0.CurrentDimDischarge = (sender as ComboBox).SelectedItem.ToString();
        }

        private void comboBoxHdim_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Pressure conversion passes no temperature, unlike the discharge conversion at 730.
            if (this.textBoxh.Text != "Ошибка") this.textBoxh.Text = (Math.Round(dim0.Any2Any(convert.toDbl(this.textBoxh.Text), dim0.CurrentDimPressure, this.comboBoxHdim.SelectedItem.ToString()), 5)).ToString();
            dim0.CurrentDimPressure = (sender as ComboBox).SelectedItem.ToString();
        }

        private void comboBoxQdim1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only the displayed flow is converted; textBoxVo is always in m/s.
            if (this.textBoxQo.Text != "Ошибка") this.textBoxQo.Text = (Math.Round(dim1.Any2Any(convert.toDbl(this.textBoxQo.Text), dim1.CurrentDimDischarge, this.comboBoxQdim1.SelectedItem.ToString()), 5)).ToString();
            dim1.CurrentDimDischarge = (sender as ComboBox).SelectedItem.ToString();
        }

        private void comboBoxHodim_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.textBoxHo.Text != "Ошибка") this.textBoxHo.Text = (Math.Round(dim1.Any2Any(convert.toDbl(this.textBoxHo.Text), dim1.CurrentDimPressure, this.comboBoxHodim.SelectedItem.ToString()), 5)).ToString();
            dim1.CurrentDimPressure = (sender as ComboBox).SelectedItem.ToString();
        }


        /// <summary>
        /// Recalculates on every key release, so a half-typed number such as a lone minus sign
        /// produces the error text until the input parses.
        /// </summary>
        private void textBox_KeyUp(object sender, KeyEventArgs e) { Calc0(); }

        private void textBox1_KeyUp(object sender, KeyEventArgs e) { Calc1(); }

        private void checkBoxOld_CheckedChanged(object sender, EventArgs e) { Calc0(); }

        private void comboBox_SelectedIndexChanged(object sender, EventArgs e) { Calc0(); }

        /// <summary>
        /// The coefficient box is disabled while a formula supplies the value, because Calc1
        /// overwrites it in those cases anyway.
        /// </summary>
        private void comboBoxFo_SelectedIndexChanged(object sender, EventArgs e)
        {
            if ((sender as ComboBox).SelectedIndex == model.e_Jukovskii || (sender as ComboBox).SelectedIndex == model.e_Altshul)
                this.textBoxMu.Enabled = false;
            else
                this.textBoxMu.Enabled = true;
            Calc1();
        }

    }
}
