/*
 * UI tests that open Form1 and drive it through its private controls and key handlers, using
 * reflection. A test types into one box and checks the values computed into the others. These
 * include flow, velocity and head loss, unit conversions on the shown values, outflow by Zhukovsky
 * or by hand, and "Ошибка" on bad input.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using WindowsFormsApplication1;
using Xunit;

/// <summary>
/// The window as Program opens it: shown, then typed into through the handlers its controls
/// are wired to.
/// </summary>
public class Form1Tests : IDisposable
{
    readonly Form1 form;

    public Form1Tests()
    {
        // Under ru-RU the boxes show and parse decimal commas, which the expected strings rely on.
        Thread.CurrentThread.CurrentCulture = new CultureInfo("ru-RU");
        form = new Form1();
        form.Show();
        // The form is shown and its queued messages are processed, so values computed at load are
        // in the boxes before a test reads them.
        Application.DoEvents();
    }

    public void Dispose() { form.Dispose(); }

    T Control<T>(string name)
    {
        // The control is fetched by its private field name. A wrong name makes GetField return
        // null, and the call then fails.
        return (T)typeof(Form1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
    }

    TextBox Box(string name) { return Control<TextBox>(name); }

    /// <summary>
    /// Parsing uses the ru-RU comma that the form writes.
    /// </summary>
    double Number(string box) { return double.Parse(Box(box).Text); }

    /// <summary>
    /// Sets the text, then releases a key in the box as a user does.
    /// </summary>
    void Type(string box, string text, string handler = "textBox_KeyUp")
    {
        Box(box).Text = text;
        // Enter is passed as the released key, and the handler named by the caller recomputes from
        // the box.
        typeof(Form1).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance)
            .Invoke(form, new object[] { Box(box), new KeyEventArgs(Keys.Enter) });
    }

    [Fact]
    public void FlowGivesVelocityAndLoss()
    {
        Type("textBoxQ", "5");
        Assert.Equal("0,63687", Box("textBoxV").Text);
        Assert.Equal("0,65245", Box("textBoxh").Text);
    }

    [Fact]
    public void VelocityGivesFlowAndLoss()
    {
        // The checked radio button marks which box is the input. The others are recomputed from
        // it.
        Control<RadioButton>("radioButtonV").Checked = true;
        Type("textBoxV", "0,63687");
        Assert.Equal(5, Number("textBoxQ"), 3);
        Assert.Equal(0.65245, Number("textBoxh"), 3);
    }

    [Fact]
    public void LossGivesFlowAndVelocity()
    {
        Control<RadioButton>("radioButtonh").Checked = true;
        Type("textBoxh", "0,65245");
        Assert.Equal(5, Number("textBoxQ"), 3);
        Assert.Equal(0.63687, Number("textBoxV"), 3);
    }

    [Fact]
    public void BadInputShowsError()
    {
        // Zero length makes the calculation fail, and both result boxes then show "Ошибка".
        Type("textBoxL", "0");
        Assert.Equal("Ошибка", Box("textBoxV").Text);
        Assert.Equal("Ошибка", Box("textBoxh").Text);

        Type("textBoxL", "100");
        Type("textBoxQ", "пять");
        Assert.Equal("Ошибка", Box("textBoxV").Text);
        Assert.Equal("Ошибка", Box("textBoxh").Text);
    }

    [Fact]
    public void UnitListsConvertTheShownValue()
    {
        Type("textBoxQ", "5");
        // Switching the unit converts the shown 5 kg/s by the density 999.6 and 3600 s/h, which
        // gives about 18.007.
        Control<ComboBox>("comboBoxQdim").SelectedItem = "м3/ч";
        Assert.Equal(5 / 999.6 * 3600, Number("textBoxQ"), 3);
        Control<ComboBox>("comboBoxHdim").SelectedItem = "кПа";
        // Head in metres of water is multiplied by 9.80665 to give kPa.
        Assert.Equal(0.65245 * 9.80665, Number("textBoxh"), 3);
    }

    [Fact]
    public void OutflowByZhukovskyAndByHand()
    {
        // At the default head of 10 m the form already shows the Zhukovsky velocity and flow.
        Assert.Equal("10", Box("textBoxHo").Text);
        Assert.Equal(8.4357, Number("textBoxVo"), 4);
        Assert.Equal(66.227, Number("textBoxQo"), 3);

        Control<ComboBox>("comboBoxFo").SelectedIndex = 2;
        // After choosing the third option, entering a coefficient of 0 makes both outflow results
        // show "Ошибка".
        Type("textBoxMu", "0", "textBox1_KeyUp");
        Assert.Equal("Ошибка", Box("textBoxVo").Text);
        Assert.Equal("Ошибка", Box("textBoxQo").Text);
    }

    [Fact]
    public void Any2AnyGivesZeroForUnknownUnitOrMix()
    {
        TDimentions dim = new TDimentions();
        // An unknown unit name, or converting between unrelated quantities, returns 0 instead of
        // throwing.
        Assert.Equal(0, dim.Any2Any(5, "ведро", dim.Pressure_Pa));
        Assert.Equal(0, dim.Any2Any(5, dim.Discharge_KilloPerSec, dim.Pressure_Pa));
    }
}
