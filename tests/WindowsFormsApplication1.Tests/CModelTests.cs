/*
 * Tests of CModel's App, driven the way a COM client drives it. Links are added to a list, Link
 * selects one, and the getters V, Y, X, S, f, Tk and the rest then answer for that one link. Most
 * tests check that X inverts Y for each link kind, along with heat loss by laying method and node
 * demand curves. They also cover Remove and Clear keeping the remaining links on their own data,
 * late-bound addon links and the iteration protocol file.
 */
using System;
using System.Globalization;
using System.IO;
using System.Threading;
using CModel;
using Xunit;

/// <summary>
/// src/CModel's App called as a COM client does: add links, select one with Link, then ask it.
/// </summary>
public class CModelTests
{
    readonly App model = new App();

    /// <summary>
    /// Each test gets a fresh App at 10 °C, with tolerance 1e-6 and an iteration limit of 50.
    /// </summary>
    public CModelTests()
    {
        Thread.CurrentThread.CurrentCulture = new CultureInfo("ru-RU");
        model.Temperature = 10;
        model.Eps = 0.000001;
        model.Limit = 50;
    }

    /// <summary>
    /// An addon link as a caller writes it: App sets Link, then calls the member by name.
    /// </summary>
    public class Addon
    {
        /// <summary>
        /// The slope is a field so a test can give each addon a value that S(0) later returns,
        /// which tells links apart after removals.
        /// </summary>
        public double slope = 2;
        public int Link { get; set; }
        public double V(double x) { return x / 10; }
        public double S(double x) { return slope; }
        public double Y(double x) { return slope * x; }
        public double X(double y) { return y / slope; }
        public double F(double x) { return slope; }
    }

    /// <summary>
    /// StartX is reset before each solve so X always begins from 0, not from the previous answer,
    /// and the loops in the tests stay independent.
    /// </summary>
    void AssertRoundTrip(double q, int digits = 4)
    {
        model.StartX = 0;
        Assert.Equal(q, model.X(model.Y(q)), digits);
    }

    [Fact]
    public void PipeHeadLoss()
    {
        model.AddPipe(1, 100, 100);
        model.Link = 0;
        Assert.Equal(0.65245, model.Y(5), 5);
        Assert.Equal(0.63687, model.V(5), 5);
    }

    [Fact]
    public void PipeFlowFromHeadLossForEveryFormulaAndMethod()
    {
        model.AddPipe(1, 100, 100);
        model.Link = 0;
        // Each of the three solution methods is tried with each listed friction formula, and flow
        // 5 must come back from its own head loss.
        foreach (byte method in new byte[] { 1, 2, 3 })
            foreach (byte formula in new byte[] { 1, 2, 3, 4, 5, 8, 9, 10, 13 })
            {
                model.SetMethod(method);
                model.SetFormula(formula);
                AssertRoundTrip(5);
            }
        model.SetMethod(1);
        model.SetFormula(6);
        // Formula 6 must also invert a negative flow, and the same round trip must hold with head
        // given in pressure units.
        AssertRoundTrip(-0.3);
        model.Units = App.TUnits.Pressure;
        AssertRoundTrip(5);
    }

    [Fact]
    public void OtherLinksInvertTheirHeadLoss()
    {
        model.AddLink(2, 5);
        model.AddLink1(4);
        model.AddValve(100, 2);
        model.AddOrifice(50);
        model.AddHeater(200, 20, 2, 10);
        // Each of these links must recover flow 3 from its own loss. A heater takes two places in
        // the list, so the loop runs to Count.
        for (int i = 0; i < model.Count; i++)
        {
            model.Link = i;
            AssertRoundTrip(3);
        }
    }

    [Fact]
    public void PumpCurvesInvert()
    {
        model.AddPump(50, 0, -0.1, 0);
        model.AddPump(50, -1, -0.1, 0);
        model.AddPump(50, -1, -0.1, -0.001);
        model.Link = 1;
        // The second pump gives 50 − x − 0.1x², so at 10 the result is 50 − 10 − 10 = 30.
        Assert.Equal(30, model.Y(10), 6);
        for (int i = 0; i < model.Count; i++)
        {
            model.Link = i;
            AssertRoundTrip(10);
        }
        model.Link = 1;
        model.Units = App.TUnits.Pressure;
        AssertRoundTrip(10);
    }

    [Fact]
    public void RegulatorsHoldTheirSetting()
    {
        model.AddAVQ(0.1, 5);
        model.AddAVD(0.1, 20);
        model.AddAVUser(0.1, 2, 1000, 0, 0, 0, 20, -10);

        model.Link = 0;
        // X(100) returns the setting 5 regardless of head, and after NewS the value S(0) is (100 −
        // 10) / 5².
        Assert.Equal(5, model.X(100));
        model.NewS(8, 100, 10);
        Assert.Equal(90.0 / 25, model.S(0), 9);

        model.Link = 1;
        model.NewS(2, 100, 50);
        // S(0) is expected to be (100 − 20) / 2², using the setting 20 and the first NewS argument
        // 2.
        Assert.Equal((100.0 - 20) / 4, model.S(0), 9);

        model.Link = 2;
        Assert.Equal(2, model.X(100));
        // Tk is expected to drop the inlet 10 °C by 1000 / (2 · 3600).
        Assert.Equal(10 - 1000 / (2 * 3600.0), model.Tk(2), 9);
    }

    [Fact]
    public void CompressorAndNetworkDerivatives()
    {
        model.AddComp(1.2, 0, 0.5, 0);
        model.Link = 0;
        // Xnk finds the flow between 10 and 8, and Yn of that flow must give back 10² − 8² = 36.
        Assert.Equal(10 * 10 - 8 * 8, model.Yn(10, model.Xnk(10, 8)), 6);

        model.SetFormula(5);
        model.AddPipe(1, 100, 100);
        model.Link = 1;
        double fn = model.fn(5, 20, 10), fk = model.fk(5, 20, 10);
        Assert.False(double.IsInfinity(fn) || double.IsNaN(fn));
        // The derivatives by start and end values must be finite and opposite in sign.
        Assert.Equal(-fn, fk, 12);

        model.SetFormula(2);
        model.AddPipe(1, 100, 100, 1);
        model.Link = 2;
        // f must match a central difference of Y around 5, taken with a step of 1e-5 on each side.
        Assert.Equal((model.Y(5.00001) - model.Y(4.99999)) / 0.00002, model.f(5), 6);
    }

    [Fact]
    public void HeatLossByLaying()
    {
        model.Temperature = 90;
        // Six identical pipes are added, one for each laying method that follows. Links 0–3 must
        // cool the water at flow 10 to somewhere between 5 °C and just under 90 °C.
        for (int i = 0; i < 6; i++) model.AddPipe(1, 219, 1000, 0, 6);
        model.AddBox(0, 0.04, 0.0002, 60, 1.5, 1.5, 5, 1);
        model.AddTunnel(1, 0.04, 0.0002, 60, 1.5, 1.5, 5, 1);
        model.AddOutbox(2, 0.04, 0.0002, 60, 1.5, 1.5, 5, 1);
        model.AddOnSurface(3, 0.04, 0.0002, 60, -10, 1);
        model.AddLinkUnitLoss(4, 50);
        model.ConcatLink(5, 3);
        for (int i = 0; i < 4; i++)
        {
            model.Link = i;
            Assert.InRange(model.Tk(10), 5, 89.999);
        }
        model.Link = 3;
        double surface = model.Tk(10);
        Assert.Equal(55.5, model.Pipe[3].qh, 1);
        Assert.Equal(38.68, model.Pipe[2].qh, 2);
        model.Link = 4;
        // With a unit loss of 50, the outlet is expected at 90 − 50 · 1000 / (10 · 3600).
        Assert.Equal(90 - 50 * 1000 / (10 * 3600.0), model.Tk(10), 9);
        model.Link = 5;
        // ConcatLink makes link 5 use link 3's heat data, so its outlet temperature matches
        // exactly.
        Assert.Equal(surface, model.Tk(10), 12);
    }

    [Fact]
    public void HeatFormula2DecaysExponentiallyTowardTheAir()
    {
        model.Temperature = 90;
        model.HeatFormula = 2;
        model.AddPipe(1, 219, 1000, 0, 6);
        model.AddOnSurface(0, 0.04, 0.0002, 60, -10, 1);
        model.Link = 0;
        double once = model.Tk(0.5);
        Assert.InRange(once, -10, 89.999);
        model.Pipe[0].L = 2000;
        // The air is at −10 °C, so the excess over air is 100 at the inlet. Doubling L squares the
        // share of it left, which gives ((once + 10) / 100)² · 100 − 10.
        Assert.Equal((once + 10) * (once + 10) / 100 - 10, model.Tk(0.5), 9);
    }

    [Fact]
    public void NodeDemandModels()
    {
        model.Nodes.Add(new TNodeModelWell { Pmin = 50, K = 10, M = 5, R = 100, r = 0.1 });
        model.Nodes.Add(new TNodeModelBuilding { Pmin = 10, Pt = 30, Qt = 5 });
        model.Nodes.Add(new TNodeModelQuad { Pmin = 10, Pt = 30, Qt = 5 });
        model.Nodes.Add(new TNodeModelOutlet { Pmin = 10, K = 2 });

        model.Node = 0;
        Assert.Equal(50 - 3 * 2 / (0.11375 * 50), model.P(2), 9);
        model.Node = 1;
        Assert.Equal(0, model.Q(10));
        // Below Pmin there is no demand. At 20 the demand is 5·√((20 − 10) / (30 − 10)), and above
        // Pt the curve changes, giving 5.25 with slope 0.025 at 40.
        Assert.Equal(5 * Math.Sqrt(0.5), model.Q(20), 9);
        Assert.Equal(5.25, model.Q(40), 9);
        Assert.Equal(0.025, model.Qp(40), 9);
        model.Node = 2;
        // Q follows 5·√((40 − 10) / 20), and Qp is its derivative, 5 / (2·√1.5·20).
        Assert.Equal(5 * Math.Sqrt(1.5), model.Q(40), 9);
        Assert.Equal(5 / (2 * Math.Sqrt(1.5) * 20), model.Qp(40), 9);
        model.Node = 3;
        // The outlet takes 2·√(35 − 10) = 10, and its derivative is 2 / (2·5) = 0.2.
        Assert.Equal(10, model.Q(35), 9);
        Assert.Equal(0.2, model.Qp(35), 9);
    }

    [Fact]
    public void WaterAt10C()
    {
        Assert.Equal(999.6, model.Ro, 1);
        Assert.Equal(0.0013, model.Mu, 4);
        Assert.Equal(model.Mu / model.Ro, model.Nu, 12);
        Assert.Equal(4187.4, model.C, 1);
    }

    [Fact]
    public void Outflow()
    {
        // Each outflow coefficient is computed from its own e value.
        Assert.Equal(0.60223, model.mu_PourOut(model.e_Jukovskii), 5);
        Assert.Equal(0.63797, model.mu_PourOut(model.e_Altshul), 5);
        // 98066.5 Pa is 10 m of water.
        Assert.Equal(8.4357, model.Vh(98066.5, model.mu_PourOut(model.e_Jukovskii)), 4);
    }

    [Fact]
    public void LinkListRejectsBadSettings()
    {
        model.AddPipe(1, 100, 100);
        // Link must be within 0..Count−1, and Eps and Limit must be positive.
        Assert.Throws<ArgumentException>(() => model.Link = 1);
        Assert.Throws<ArgumentException>(() => model.Link = -1);
        Assert.Throws<ArgumentException>(() => model.Eps = 0);
        Assert.Throws<ArgumentException>(() => model.Limit = 0);
    }

    [Fact]
    public void GetElementAfterAHeater()
    {
        model.AddHeater(200, 20, 2, 10);
        model.AddPipe(1, 100, 100);
        // A heater occupies two links, so one heater plus a pipe makes Count 3. Its second link
        // resolves to the Heater object.
        Assert.Equal(3, model.Count);
        model.Link = 1;
        Assert.Same(model.Heater, model.GetElement());
        model.Link = 2;
        Assert.Same(model.Pipe[0], model.GetElement());
        Assert.True(model.GetElement() is TPipe);
    }

    [Fact]
    public void RemoveKeepsEveryOtherLinkOnItsOwnData()
    {
        model.AddAVQ(1, 5);
        model.AddLink(2);
        model.AddAVS(3, 30);
        model.AddAVD(4, 20);
        model.AddLink1(5);
        model.AddAVUser(6, 1, 0, 0, 0, 0, 20, -10);
        model.AddAVUser(7, 1, 0, 0, 0, 0, 20, -10);
        model.AddLink(new Addon { slope = 8 });
        model.AddLink(new Addon { slope = 9 });

        // The slopes start as 1..9. Removing index 0 three times leaves 4..9, then removing index
        // 2 drops 6 and index 3 drops 8, which leaves 4, 5, 7, 9.
        foreach (int i in new[] { 0, 0, 0, 2, 3 })
        {
            model.Link = i;
            model.Remove();
        }
        double[] left = { 4, 5, 7, 9 };
        Assert.Equal(left.Length, model.Count);
        for (int i = 0; i < left.Length; i++)
        {
            model.Link = i;
            Assert.Equal(left[i], model.S(0));
            Assert.Same(model.Links[i], model.GetElement());
        }

        // Removing a heater's second part takes the whole heater; the next heater keeps its data.
        model.AddHeater(200, 20, 2, 10);
        model.AddHeater(300, 30, 3, 20);
        model.AddLink1(11);
        double[] kept = new double[3];
        for (int i = 0; i < 3; i++)
        {
            model.Link = 6 + i;
            kept[i] = model.S(0);
        }
        // Index 5 is the first heater's second link, so the whole heater goes. The second heater
        // and the last link shift down by two and must still return their stored S values.
        model.Link = 5;
        model.Remove();
        Assert.Equal(7, model.Count);
        Assert.Equal(1, model.Heater.Count);
        for (int i = 0; i < 3; i++)
        {
            model.Link = 4 + i;
            Assert.Equal(kept[i], model.S(0));
        }

        // After Clear the list is empty, and adding again starts at index 0.
        model.Clear();
        Assert.Equal(0, model.Count);
        model.AddLink1(10);
        model.Link = 0;
        Assert.Equal(10, model.S(0));
    }

    [Fact]
    public void AddonLinksAreCalledLateBound()
    {
        model.AddLink(new Addon());
        model.Link = 0;
        Assert.Equal(0.3, model.V(3), 12);
        Assert.Equal(6, model.Y(3));
        Assert.Equal(3, model.X(6));
        Assert.Equal(2, model.f(3));

        // A plain object has none of the expected members, so calling Y on it throws
        // MissingFieldException.
        model.AddLink(new object());
        model.Link = 1;
        Assert.Throws<MissingFieldException>(() => model.Y(3));
    }

    [Fact]
    public void ProtocolWritesTheIterations()
    {
        string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        Directory.CreateDirectory(dir);
        model.Protocol = true;
        model.ProtocolPath = dir;
        model.ProtocolName = "iterations.txt";
        model.AddPipe(1, 100, 100);
        model.Link = 0;
        model.X(0.65245);

        // ReadWrite sharing lets the read succeed even if the file is still open for writing.
        using (var reader = new StreamReader(new FileStream(Path.Combine(dir, "iterations.txt"), FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
        {
            string text = reader.ReadToEnd();
            Assert.Contains("Начальное приближение", text);
            Assert.Contains("Невязка", text);
            // The last iteration number, iter, must appear in the file as "u<n>=".
            Assert.Contains("u" + model.iter + "=", text);
        }
    }
}
