/*
 * Models the branches of a flow network for a solver that calls it through COM. Each element Add
 * method stores the element's data in a typed list and appends its typed slot, type code and data
 * object to the parallel lists iElement, idElement and Links. Setting Link picks one element and
 * fills m and TYPE_ELEMENT, which every calculation method then reads, so Link must be set before
 * calling S, Y, X, f, Tk, Xnk or the derivatives. Y gives the head or pressure change for a flow,
 * X inverts it in closed form or by iteration using f, and fn and fk relate flow to the end
 * pressures. Fluid properties follow from Temperature, which refreshes the cached ro, mu and nu,
 * and P, Q and Qp work on the node picked by Node.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace CModel
{

    /// <summary>
    /// Holds the whole model in one object. Callers pick an element by its global index through
    /// Link, and the calculation methods then work on the selected slot m and type TYPE_ELEMENT
    /// instead of taking the element as an argument.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    public class App
    {

        /// <summary>
        /// Type code of the selected element, copied from idElement by the Link setter. The
        /// constructor starts it at TType.LinkUnknown, and almost every calculation branches on it.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(true)] public int TYPE_ELEMENT;

        [System.Runtime.InteropServices.ComVisible(true)] public string error;

        /// <summary>
        /// Friction formula code for pipes, one of the TFormula constants. S, Y, X, f and La switch
        /// on it, and Xnk, dudpn and dudpk also test it for the squared-pressure forms.
        /// </summary>
        private byte formula;
        /// <summary>
        /// Compressor model code, SimpleComp or ModernComp, read by Yn, Xnk, dudx and dudpn. With
        /// any other value their compressor result stays 0.
        /// </summary>
        private byte formulaComp;
        /// <summary>
        /// Heat loss model for Tk. Only ShuhovMethod changes the path Tk takes.
        /// </summary>
        private byte heat_formula;
        /// <summary>
        /// Slot of the selected element inside its own typed list (Pipe, Valve, AV and so on), not
        /// its global index. It is set only through Link.
        /// </summary>
        private int m;
        /// <summary>
        /// Gravity acceleration. It turns losses into head, and in Pressure units the pipe
        /// coefficients of S are also multiplied by ro * g.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(true)] public double g;
        /// <summary>
        /// Iteration cap for both loops in X. Once iter reaches it, the loop stops whatever the
        /// residual.
        /// </summary>
        private byte lim;
        private string protocolString;
        /// <summary>
        /// Root-finding mode for pipes in X: 1 takes a simple iteration step every time, 2 takes a
        /// Newton step every time, and 3 takes one simple step and then Newton steps.
        /// </summary>
        private byte method;
        /// <summary>
        /// Iteration count of the last iterative X call, reset to 0 at its start.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(true)] public int iter;

        /// <summary>
        /// Flow shared between calls. StartX sets it, the iterative branches of X start from it and
        /// leave their solution in it, so the next call continues from the previous result unless
        /// StartX resets it.
        /// </summary>
        private double x;
        /// <summary>
        /// Global index of the selected element, -1 until Link is first set. GetElement and Remove
        /// use it.
        /// </summary>
        private int _link_index;
        /// <summary>
        /// Chooses head or pressure results (TUnits). In Pressure mode S scales pipe and link
        /// coefficients, and the pump branches convert flows between mass and hourly volume.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(true)] public byte Units;
        /// <summary>
        /// Density. Reading Ro recomputes it from T, and the Temperature setter refreshes it
        /// through Nu.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(true)] public double ro;
        private double re;
        /// <summary>
        /// Kinematic viscosity cached for Re and the gas formulas. It changes only when Nu is read,
        /// SetNu is called or Temperature is set.
        /// </summary>
        private double nu;
        private double mu;
        /// <summary>
        /// Flow temperature in degrees Celsius (C2K adds 273.15). It drives Ro, Mu and C, and Tk
        /// uses it as the inlet temperature.
        /// </summary>
        private double T;
        /// <summary>
        /// Temperature of the second pipe in the box, tunnel and outbox heat loss formulas of Tk.
        /// </summary>
        private double T2;

        /// <summary>
        /// Codes for Units. Head leaves results in head, and Pressure triggers the scalings noted
        /// at Units.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(true)]
        public static class TUnits
        {
            [System.Runtime.InteropServices.ComVisible(true)] public const byte Head = 0;
            [System.Runtime.InteropServices.ComVisible(true)] public const byte Pressure = 1;
        }

        [System.Runtime.InteropServices.ComVisible(true)]
        public byte Limit
        {
            get
            {
                return lim;
            }
            set
            {
                // The value is a byte, so 0 is the only value rejected; any value from 1 to 255 is
                // accepted.
                if (value <= 0)
                {
                    throw new System.ArgumentException();
                }
                else
                {
                    lim = value;
                }
            }
        }

        /// <summary>
        /// Write-only seed for the field x that the iterative X starts from. A value of 0 makes X
        /// compute its own first guess for pipes.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(true)]
        public double StartX
        {
            set
            {
                x = value;
            }
        }

        /// <summary>
        /// The setter maps a global index to its typed slot and type code. The getter returns the
        /// slot m, not the index that was set.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(true)]
        public int Link
        {
            get
            {
                return m;
            }
            set
            {
                // Valid indices run from 0 to Count - 1. For example, after AddPipe, AddValve and
                // AddPipe, iElement is [0, 0, 1] and idElement holds Pipe, Valve, Pipe, so Link =
                // 2 sets m = 1 and TYPE_ELEMENT to the pipe code.
                if (value < 0 || value >= idElement.Count)
                    throw new System.ArgumentException();
                else
                {
                    m = iElement[value];
                    TYPE_ELEMENT = idElement[value];
                    _link_index = value;
                }
            }

        }

        /// <summary>
        /// Number of global slots. A heater counts twice, once for each part.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(true)]
        public int Count { get { return idElement.Count; } }



        /// <summary>
        /// True for the types whose Y carries the constant a0: pumps add it and compressors
        /// subtract it.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(true)]
        public bool H
        {
            get
            {
                if (TYPE_ELEMENT == TType.Pump || TYPE_ELEMENT == TType.Comp)
                    return true;
                else
                    return false;
            }

        }

        /// <summary>
        /// Groups AVQ with AVUser. Both store a limit u that X and f compare the flow against.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(true)]
        public bool AVQ
        {
            get
            {
                if (TYPE_ELEMENT == TType.AVQ || TYPE_ELEMENT == TType.AVUser)
                    return true;
                else
                    return false;
            }
        }

        [System.Runtime.InteropServices.ComVisible(true)]
        public bool AVD
        {
            get
            {
                if (TYPE_ELEMENT == TType.AVD)
                    return true;
                else
                    return false;
            }
        }

        [System.Runtime.InteropServices.ComVisible(true)]
        public bool AVS
        {
            get
            {
                if (TYPE_ELEMENT == TType.AVS)
                    return true;
                else
                    return false;
            }
        }

        /// <summary>
        /// Returns the data object of the selected element from Links, so Link must have been set
        /// first; at the starting index -1 the list indexer throws. Both parts of a heater return
        /// the same Heater object.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(true)]
        public object GetElement()
        {
            return Links[_link_index];
        }

        /// <summary>
        /// Returns 1 for the second heater part, type -TType.Heater, whose S and Re use the tube
        /// diameter dt. Every other type returns 0.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(true)]
        public byte HeaterPart
        {
            get
            {
                if (TYPE_ELEMENT == -TType.Heater)
                    return 1;
                else
                    return 0;
            }
        }

        /// <summary>
        /// Same effect as the Formula setter, as a method for COM clients.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(true)]
        public void SetFormula(byte _formula)
        {
            formula = _formula;
        }

        [System.Runtime.InteropServices.ComVisible(true)]
        public void SetFormulaComp(byte _formula)
        {
            formulaComp = _formula;
        }

        [System.Runtime.InteropServices.ComVisible(true)]
        public void SetMethod(byte _method)
        {
            method = _method;
        }


        #region Свойства

        [System.Runtime.InteropServices.ComVisible(true)]
        public byte Method
        {
            get
            {
                return method;
            }
            set
            {
                method = value;
            }
        }

        [System.Runtime.InteropServices.ComVisible(true)]
        public byte Formula
        {
            get
            {
                return formula;
            }
            set
            {
                formula = value;
            }
        }

        [System.Runtime.InteropServices.ComVisible(true)]
        public byte HeatFormula
        {
            get
            {
                return heat_formula;
            }
            set
            {
                heat_formula = value;
            }
        }

        /// <summary>
        /// Sets the cached viscosity directly. The next read of Nu or the next Temperature change
        /// overwrites it.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(true)]
        public void SetNu(double _nu)
        {
            nu = _nu;
        }

        /// <summary>
        /// Reading it recomputes nu as Mu / Ro, which also refreshes the mu and ro fields. At T =
        /// 10, Mu gives about 0.0013 and Ro about 999.6, so nu is about 1.3e-6, the same as the
        /// constructor's default.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(true)]
        public double Nu
        {
            get
            {
                nu = Mu / Ro;
                return nu;
            }
            set
            {
                nu = value;
            }
        }

        /// <summary>
        /// Dynamic viscosity from the temperature in Kelvin: 0.00002414 * 10^(247.8 / (T + 273.15 -
        /// 140)). At T = 10 the exponent is 247.8 / 143.15 = 1.731, so mu is about 0.0013. The
        /// value is also stored in mu.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(true)]
        public double Mu
        {
            get
            {
                mu = 0.00002414 * Math.Pow(10, 247.8 / (C2K(T) - 140));
                return mu;
            }
        }

        [System.Runtime.InteropServices.ComVisible(true)]
        public double Temperature
        {
            get
            {
                return T;
            }
            set
            {
                T = value;
                // Nu is read only for its side effect: ro, mu and nu are recomputed for the new T,
                // so Re and the gas formulas, which read the fields, see the new values.
                double x = Nu;
            }
        }

        [System.Runtime.InteropServices.ComVisible(true)]
        public double Temperature2
        {
            get
            {
                return T2;
            }
            set
            {
                T2 = value;
            }
        }

        /// <summary>
        /// C2K is used by Mu. K2C is its inverse.
        /// </summary>
        private double K2C(double T)
        {
            return T - 273.15;
        }
        private double C2K(double T)
        {
            return T + 273.15;
        }

        /// <summary>
        /// Overrides ro until the next read of Ro or Nu, or the next Temperature change, any of
        /// which recomputes it from T.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(true)]
        public void SetRo(double _ro)
        {
            ro = _ro;
        }

        /// <summary>
        /// Density as a fourth-degree polynomial in T in degrees Celsius, also stored in ro; about
        /// 999.6 at T = 10.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(true)]
        public double Ro
        {
            get
            {
                ro = 999.995620724263 + 0.0212265246011377 * T - 0.00628610648304907 * T * T + 2.44244704109361e-05 * T * T * T - 5.3643375132777e-08 * T * T * T * T;
                return ro;
            }
        }

        /// <summary>
        /// Specific heat as a fifth-degree polynomial in T, about 4187.4 at T = 10. The
        /// ShuhovMethod branches of Tk divide by x * C.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(true)]
        public double C
        {
            get
            {
                return 4205 - 2.207 * T + 0.04929 * T * T - 0.00044435 * T * T * T + 2.148 * 0.000001 * T * T * T * T - 3.51 * 0.000000001 * T * T * T * T * T;
            }
        }

        /// <summary>
        /// Reynolds number V(|x|) * d / nu, with d taken from the selected pipe, valve, orifice or
        /// heater part; other types leave d at 0 and give 0. V returns 1 for orifices and heaters,
        /// so for them the result is d / nu. It uses the cached nu field, not the Nu property.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(true)]
        public double Re(double x)
        {
            double d = 0;
            if (TYPE_ELEMENT == TType.Pipe) d = Pipe[m].dv;
            if (TYPE_ELEMENT == TType.Valve) d = Valve[m].Dv;
            if (TYPE_ELEMENT == TType.Orifice) d = Orifice[m].Dv;
            if (TYPE_ELEMENT == TType.Heater) d = Heater.dn[m];
            if (TYPE_ELEMENT == -TType.Heater) d = Heater.dt[m];
            re = V(abs(x)) * d / nu;
            return re;
        }
        #endregion

        #region Свои функции
        /// <summary>
        /// Short wrappers so the formulas below read like their written form. log is base 10 and ln
        /// is natural.
        /// </summary>
        private double sqrt(double d)
        {
            return Math.Sqrt(d);
        }
        private double abs(double d)
        {
            return Math.Abs(d);
        }
        private double pow(double d, double p)
        {
            return Math.Pow(d, p);
        }
        private int sign(double d)
        {
            return Math.Sign(d);
        }

        private double log(double d)
        {
            return Math.Log10(d);
        }

        private double ln(double d)
        {
            return Math.Log(d, Math.E);
        }

        private double pi { get { return Math.PI; } }
        #endregion

        #region Проверка работоспособности
        /// <summary>
        /// Returns a fixed string, so a COM client can check that the object was created and
        /// answers calls.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(true)]
        public string Test()
        {
            return "test is OK!";
        }
        #endregion

        #region Аддоны

        /// <summary>
        /// Calls a member of an add-on object by name through reflection. It first sets the
        /// object's Link property to m, then invokes FunName with value and casts the result to
        /// double. Any failure on the way, including a missing member or a result that is not a
        /// double, comes out as MissingFieldException, and the first exception is discarded.
        /// </summary>
        private double AddonDbl(double value, string FunName)
        {
            try
            {
                object b = LinkUnknown[m].o;
                b.GetType().InvokeMember("Link", BindingFlags.SetProperty, null, b, new object[] { m });
                return (double)b.GetType().InvokeMember(FunName, BindingFlags.InvokeMethod, null, b, new object[] { value });
            }
            catch { throw new System.MissingFieldException(); }
        }



        #endregion

        /// <summary>
        /// Sets the defaults: pipes use the Shevelev formula and compressors the simple model, the
        /// fluid is at T = 10 with matching ro, nu and mu, results are in head, the tolerance is
        /// 0.01 and the iteration cap 10. No element is selected yet (_link_index = -1), and the
        /// protocol is off.
        /// </summary>
        public App()
        {
            TYPE_ELEMENT = TType.LinkUnknown;
            error = "";
            formula = TFormula.Shevelev;
            formulaComp = TFormula.SimpleComp;
            heat_formula = TFormula.NormativeHeat;
            m = 0;
            g = 9.80665;
            lim = 10;
            protocolString = string.Empty;
            method = 1;
            iter = 0;
            x = 0;
            _link_index = -1;
            Units = TUnits.Head;
            ro = 999.7;
            re = 0;
            nu = 0.0000013;
            mu = 0.001308;
            T = 10;
            T2 = 70;

            iElement = new System.Collections.Generic.List<int>();
            idElement = new System.Collections.Generic.List<int>();

            iPipe = 0;
            iLinkSimple = 0;
            iValve = 0;
            iPump = 0;
            iComp = 0;

            iOrifice = 0;
            iHeater = 0;
            iLinkUnknown = 0;

            iAV = 0;
            iAVUser = 0;

            Pipe = new System.Collections.Generic.List<TPipe>();
            LinkSimple = new System.Collections.Generic.List<TLinkSimple>();
            Valve = new System.Collections.Generic.List<TValve>();
            AV = new System.Collections.Generic.List<TAV>();
            AVUser = new System.Collections.Generic.List<TAVUser>();

            Pump = new System.Collections.Generic.List<TPump>();
            Comp = new System.Collections.Generic.List<TComp>();
            Orifice = new System.Collections.Generic.List<TOrifice>();
            Heater = new THeater();
            LinkUnknown = new System.Collections.Generic.List<TLinkUnknown>();

            Links = new System.Collections.Generic.List<object>();

            e = 0.01;
            isEnabledAV = true;

            file = null;

            Protocol = false;
            ProtocolPath = "";
            ProtocolName = "protocol_Model.txt";

            Nodes = new System.Collections.Generic.List<object>();
            Node = -1;

        }

        #region Утеплители


        /// <summary>
        /// Gives the pipe at global index indexLink a box installation. th arrives in millimetres
        /// and is stored in metres, and BoxSize fills the box height and width from the pipe's
        /// inner diameter. indexLink must select a pipe, because Pipe[m] is indexed with the slot
        /// of whatever type Link selected.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(true)]
        public void AddBox(int indexLink, double laSkinA, double laSkinB, double th, double H, double laSoil, double tSoil, double isolCondition)
        {
            Link = indexLink;
            Pipe[m].InstallType = TInstallType.box;

            TPipeBox t = new TPipeBox();
            t.laSkinA = laSkinA;
            t.laSkinB = laSkinB;
            t.th = th / 1000;
            t.H = H;
            t.laSoil = laSoil;
            t.tSoil = tSoil;
            t.isolCondition = isolCondition;
            // Box size uses the inner diameter dv and the insulation thickness already converted
            // to metres.
            BoxSize(Pipe[m].dv, t.th, out t.h, out t.w);
            Pipe[m].install = t;
        }

        /// <summary>
        /// Same as AddBox, but the dimensions come from TunnelSize. The TPipeTunnel it stores
        /// derives from TPipeBox, so Tk reads both installations the same way.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(true)]
        public void AddTunnel(int indexLink, double laSkinA, double laSkinB, double th, double H, double laSoil, double tSoil, double isolCondition)
        {
            Link = indexLink;
            Pipe[m].InstallType = TInstallType.tunnel;

            TPipeTunnel t = new TPipeTunnel();
            t.laSkinA = laSkinA;
            t.laSkinB = laSkinB;
            t.th = th / 1000;
            t.H = H;
            t.laSoil = laSoil;
            t.tSoil = tSoil;
            t.isolCondition = isolCondition;
            TunnelSize(Pipe[m].dv, t.th, out t.h, out t.w);
            Pipe[m].install = t;
        }

        /// <summary>
        /// Installation without a box, so no box dimensions are computed. Instead an axle spacing
        /// between the pipes is derived from the pipe diameter.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(true)]
        public void AddOutbox(int indexLink, double laSkinA, double laSkinB, double th, double H, double laSoil, double tSoil, double isolCondition)
        {
            Link = indexLink;
            Pipe[m].InstallType = TInstallType.outbox;

            TPipeOutbox t = new TPipeOutbox();
            t.laSkinA = laSkinA;
            t.laSkinB = laSkinB;
            t.th = th / 1000;
            t.H = H;
            t.laSoil = laSoil;
            t.tSoil = tSoil;

            // The distance between the pipe axes, in millimetres, is a quadratic in the pipe
            // diameter in metres. It is stored in metres like the other lengths: about 0.1666 for
            // dv = 0.1.
            t.axleSpacing = (2.1986 * Pipe[m].dv * Pipe[m].dv - 7.6094 * Pipe[m].dv + 167.34) / 1000;
            t.isolCondition = isolCondition;
            Pipe[m].install = t;
        }

        /// <summary>
        /// Above-ground installation: Tk uses the air temperature tAir here in place of the soil
        /// data.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(true)]
        public void AddOnSurface(int indexLink, double laSkinA, double laSkinB, double th, double tAir, double isolCondition)
        {
            Link = indexLink;
            Pipe[m].InstallType = TInstallType.surface;

            TPipeSurface t = new TPipeSurface();
            t.laSkinA = laSkinA;
            t.laSkinB = laSkinB;
            t.th = th / 1000;
            t.tAir = tAir;
            t.isolCondition = isolCondition;
            Pipe[m].install = t;
        }

        /// <summary>
        /// Fixes the pipe's heat loss per unit length at q. Tk multiplies it by 1.163 and later
        /// divides by 1.163, so the loss it uses is q itself.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(true)]
        public void AddLinkUnitLoss(int indexLink, double q)
        {
            Link = indexLink;
            Pipe[m].InstallType = TInstallType.unitloss;
            TUnitLoss t = new TUnitLoss();
            t.q = q;
            Pipe[m].install = t;
        }

        /// <summary>
        /// Copies the installation type and object of the source pipe onto the target pipe. If the
        /// source is not a pipe, nothing is copied and the source stays selected. Otherwise both
        /// pipes hold the same install object, so a later change made through one is seen by the
        /// other.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(true)]
        public void ConcatLink(int indexLink, int indexLinkSource)
        {

            Link = indexLinkSource;
            if (TYPE_ELEMENT == TType.Pipe)
            {
                TInstallType type = Pipe[m].InstallType;
                object install = Pipe[m].install;
                Link = indexLink;
                Pipe[m].InstallType = type;
                Pipe[m].install = install;
            }
        }

        /// <summary>
        /// Looks up box clearances for the pipe diameter du in metres, in bands up to 1.4, and
        /// returns the height h = C + 2T + du + H1 and width w = 2B + 2du + A, where T is the
        /// insulation thickness. For du = 0.1 and T = 0.05, B = 0.08, A = 0.14, C = 0.05 and H1 =
        /// 0.15, so h = 0.4 and w = 0.5. Above 1.4 every clearance stays 0, giving h = du + 2T and
        /// w = 2du.
        /// </summary>
        private void BoxSize(double du, double T, out double h, out double w)
        {
            double B = 0, A = 0, C = 0, H1 = 0;
            if (du <= 0.08)
            { B = 0.07; A = 0.1; C = 0.05; H1 = 0.1; }

            if (du > 0.08 && du <= 0.25)
            { B = 0.08; A = 0.14; C = 0.05; H1 = 0.15; }

            if (du > 0.25 && du <= 0.35)
            { B = 0.1; A = 0.16; C = 0.07; H1 = 0.15; }

            if (du > 0.35 && du <= 0.4)
            { B = 0.1; A = 0.2; C = 0.07; H1 = 0.18; }

            if (du > 0.4 && du <= 0.7)
            { B = 0.11; A = 0.2; C = 0.1; H1 = 0.18; }

            if (du > 0.7 && du <= 0.8)
            { B = 0.12; A = 0.25; C = 0.1; H1 = 0.2; }

            if (du > 0.8 && du <= 1.4)
            { B = 0.12; A = 0.25; C = 0.1; H1 = 0.3; }


            h = C + T + du + T + H1;
            w = B * 2 + du * 2 + A;
        }

        /// <summary>
        /// Same scheme as BoxSize with tunnel clearances. For du = 0.1 and T = 0.05, B = 0.17, A =
        /// 0.1, C = 0.2 and H1 = 0.14, so h = 0.54 and w = 0.64.
        /// </summary>
        private void TunnelSize(double du, double T, out double h, out double w)
        {
            double B = 0, A = 0, C = 0, H1 = 0;
            if (du <= 0.08)
            { B = 0.15; A = 0.1; C = 0.15; H1 = 0.1; }

            if (du > 0.08 && du <= 0.25)
            { B = 0.17; A = 0.1; C = 0.2; H1 = 0.14; }

            if (du > 0.25 && du <= 0.4)
            { B = 0.2; A = 0.12; C = 0.2; H1 = 0.16; }

            if (du > 0.4 && du <= 0.7)
            { B = 0.2; A = 0.12; C = 0.2; H1 = 0.2; }

            if (du > 0.7 && du <= 0.9)
            { B = 0.22; A = 0.15; C = 0.22; H1 = 0.2; }

            if (du > 0.9 && du <= 1.4)
            { B = 0.35; A = 0.25; C = 0.35; H1 = 0.3; }


            h = C + T + du + T + H1;
            w = B * 2 + du * 2 + A;
        }


        /// <summary>
        /// End temperature of the selected element for flow x. For a pipe it first derives the heat
        /// loss per unit length qh from the installation and stores it in Pipe[m].qh, then
        /// subtracts qh * L / (|x| * 3600) from T. With ShuhovMethod, the box, tunnel, outbox and
        /// surface cases instead return an exponential approach to the surrounding temperature.
        /// AVUser elements lose their four loads, and any other type returns T unchanged.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(true)]
        public double Tk(double x)
        {
            switch (TYPE_ELEMENT)
            {
                case TType.Pipe:
                    double du = Pipe[m].dv;
                    // qh starts at 0, so a pipe with no installation set loses no heat and keeps
                    // T.
                    Pipe[m].qh = 0;
                    // Unit loss example: the factor 1.163 here and the later division by 1.163
                    // cancel. With q = 50, L = 100, x = 2 and T = 10 the result is 10 - 50 * 100 /
                    // 7200 = 9.306.
                    if (Pipe[m].InstallType == TInstallType.unitloss)
                        Pipe[m].qh = (Pipe[m].install as TUnitLoss).q * 1.163;

                    // A tunnel installation is a TPipeBox through inheritance, so the one cast
                    // serves both cases.
                    if (Pipe[m].InstallType == TInstallType.box || Pipe[m].InstallType == TInstallType.tunnel)
                    {
                        TPipeBox t = Pipe[m].install as TPipeBox;
                        // The insulation conductivity grows linearly with the mean of T and 40,
                        // scaled by isolCondition. r1 is the insulation resistance around the
                        // pipe, r3 the box surface and r4 the soil.
                        double l1 = t.laSkinA + t.laSkinB * t.isolCondition * (T + 40) / 2;
                        double r1 = Math.Log(1 + 2 * t.th / du) / (2 * Math.PI * l1);
                        // Equivalent diameter of the rectangular box, 2wh / (w + h). For the 0.5
                        // by 0.4 box of the BoxSize example this is 0.444.
                        double de = 2 * t.w * t.h / (t.w + t.h);

                        double r3 = 1 / (Math.PI * 8 * de);
                        double r4 = Math.Log(3.5 * t.H / t.h * Math.Pow(t.h/t.w,0.25)) / (t.laSoil * 5.7 + (t.w / t.h) / 2);
                        // Box air temperature as the conductance-weighted mean of the two pipe
                        // temperatures T and T2 and the soil temperature. Both pipes are given the
                        // same resistance r1 + r3.
                        double TArr = ((T / (r1 + r3) + T2 / (r1 + r3) + t.tSoil / (r3 + r4)) / (1 / (r1 + r3) + 1 / (r1 + r3) + 1 / (r3 + r4)));
                        // The pipe's loss runs through its own resistance r1 + r3 to that air
                        // temperature.
                        Pipe[m].qh = (T - TArr) / (r1 + r3);
                        if (HeatFormula == TFormula.ShuhovMethod)
                        {
                            double R = 1 / (r1 + r3 + r4);
                            // Exponential decay from T towards tSoil along the length L: it is
                            // faster for a larger pipe surface and slower for a larger x * C.
                            return t.tSoil + (T - t.tSoil) * Math.Pow(Math.E, -R * Math.PI * Pipe[m].dv * Pipe[m].L / (x * C));
                        }
                    }
                    if (Pipe[m].InstallType == TInstallType.outbox)
                    {
                        TPipeOutbox t = Pipe[m].install as TPipeOutbox;
                        // Unlike the box case, isolCondition here scales the whole conductivity,
                        // temperature term included.
                        double l1 = (t.laSkinA + t.laSkinB * (T + 40) / 2) * t.isolCondition;
                        double r1 = Math.Log(1 + 2 * t.th / du) / (2 * Math.PI * l1);
                        // r2 is the soil resistance from the burial parameter H to the outer
                        // diameter. r3 is the mutual influence of the neighbouring pipe at
                        // axleSpacing.
                        double r2 = Math.Log(4 * t.H / (du + 2 * t.th)) / (2 * Math.PI * t.laSoil);
                        double r3 = Math.Log(Math.Sqrt(1 + Math.Pow(2 * t.H / t.axleSpacing, 2))) / (2 * Math.PI * t.laSoil);
                        // Loss of this pipe with the heat of the second pipe subtracted through
                        // r3: ((T - tSoil)(r1 + r2) - (T2 - tSoil) r3) / ((r1 + r2)^2 - r3^2).
                        Pipe[m].qh = ((T - t.tSoil) * (r1 + r2) - (T2 - t.tSoil) * r3) / (Math.Pow(r1 + r2, 2) - Math.Pow(r3, 2));
                        if (HeatFormula == TFormula.ShuhovMethod)
                        {
                            double R = 1 / (r3 + r1 + r2);
                            return t.tSoil + (T - t.tSoil) * Math.Pow(Math.E, -R * Math.PI * Pipe[m].dv * Pipe[m].L / (x * C));
                        }
                    }

                    if (Pipe[m].InstallType == TInstallType.surface)
                    {
                        TPipeSurface t = Pipe[m].install as TPipeSurface;
                        double l1 = (t.laSkinA + t.laSkinB * T / 2) * t.isolCondition;
                        // Loss through the insulation plus an outer surface term, 1 / (15 * outer
                        // diameter), towards the air temperature.
                        Pipe[m].qh = Math.PI * (T - t.tAir) / (Math.Log((du + 2 * t.th) / du) / (2 * l1) + 1 / (15 * (du + 2 * t.th)));

                        if (HeatFormula == TFormula.ShuhovMethod)
                        {
                            double R = Math.PI / (Math.Log((du + 2 * t.th) / du) / (2 * l1) + 1 / (15 * (du + 2 * t.th)));
                            return t.tAir + (T - t.tAir) * Math.Pow(Math.E, -R * Math.PI * Pipe[m].dv * Pipe[m].L / (x * C));
                        }
                    }

                    // Converts qh before the temperature drop. The ShuhovMethod returns above skip
                    // this step.
                    Pipe[m].qh /= 1.163;
                    // The drop is inversely proportional to the flow magnitude; the sign of x does
                    // not matter.
                    return T - Pipe[m].qh * Pipe[m].L / (abs(x) * 3600);

                case TType.AVUser:
                    // Subtracts the sum of the loads Qo, Qv, Qg and Qt over |x| * 3600, in the
                    // same form as the pipe case.
                    return T - (AVUser[m].Qo + AVUser[m].Qv + AVUser[m].Qg + AVUser[m].Qt) / (abs(x) * 3600);
            }

            return T;
        }

        #endregion

        #region S ветви

        /// <summary>
        /// Resistance coefficient of the selected element at flow x, in the form that Y multiplies
        /// by a velocity or flow term. Pipes switch on formula, and for a pump the method returns
        /// the flow-dependent part of the head curve instead. Types with no branch, and pipe
        /// formula codes with no case, return 0.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(true)]
        public double S(double x)
        {


            if (TYPE_ELEMENT == TType.Pipe)
            {


                double d = Pipe[m].dv;

                switch (formula)
                {
                    case TFormula.Shevelev:
                    case TFormula.KolbrukWhite:
                    case TFormula.Altshul:
                    case TFormula.Shifrinson:
                    case TFormula.PrandtlNikuradze:
                    case TFormula.Blazius:
                    case TFormula.Churchill:
                        // Friction term La * L / (2 g d), which Y multiplies by v squared.
                        double s = La(x) * Pipe[m].L / (d * 2 * g);

                        s += Pipe[m].kms / (2 * g);
                        // Local losses kms and the extra length share mse are added in the same
                        // velocity-squared form.
                        s += La(x) * Pipe[m].L * Pipe[m].mse / (d * 2 * g);

                        // In Pressure units the head coefficient becomes a pressure coefficient
                        // through the factor ro * g.
                        s *= (Units == TUnits.Pressure) ? ro * g : 1;

                        // An inner restriction of diameter ds adds the Orifice term 129600 / (ds
                        // in mm)^4. It is multiplied by Xv(1) squared, so that Y's factor v^2
                        // turns it into a term in the flow squared.
                        if (Pipe[m].ds > 0)
                            s += (129600 / Math.Pow(Pipe[m].ds / 0.001, 4) * Xv(1) * Xv(1));

                        return s;

                    case TFormula.Shevelev2:
                        // Returns La * L, where La already holds the diameter power and the flow
                        // exponent. Y multiplies it by (x / ro) * |x / ro|.
                        return La(x) * Pipe[m].L;

                    case TFormula.GasLow:
                        // Works in centimetres and with g * 1000, and picks one of three forms by
                        // Re: up to 2000, from 2000 to 4000, and above 4000.
                        double g2 = g * 1000;
                        d *= 100;
                        if (Re(x) <= 2000)
                            return 1132000 / Math.Pow(d, 4) * nu * ro * Pipe[m].L / g2;
                        if (Re(x) > 2000 && Re(x) <= 4000)
                            return 0.516 / (Math.Pow(d, 5.333) * Math.Pow(nu, 0.333)) * ro * Pipe[m].L / g2;
                        return 69 * Math.Pow(0.01 / d + (1922 * nu * d) / (abs(x) / ro * 3600), 0.25) / Math.Pow(d, 5) * ro * Pipe[m].L / g2;

                    case TFormula.GasHigh:
                        d *= 100;
                        double g1 = Units == TUnits.Head ? 1000 * g : 1;
                        double k3 = 0;

                        // k3 is the roughness term: 0.002 for the listed st values or cover 2, and
                        // 0.01 otherwise.
                        if (Pipe[m].st == 6 || Pipe[m].st == 7 || Pipe[m].st == 8 || Pipe[m].st == 9 ||
                            Pipe[m].st == 18 || Pipe[m].st == 19 ||
                            Pipe[m].cover == 2)
                            k3 = 0.002;
                        else k3 = 0.01;

                        // Hourly volume x / ro * 3600. This local V hides the method V.
                        double V = x / ro * 3600;
                        s = 1.4e-05 * Math.Pow(k3 / d + 1922 * nu * d / Math.Abs(V), 0.25) / Math.Pow(d, 5) * ro * Pipe[m].L / g1;

                        return s;

                    case TFormula.HazenWilliams:
                        // La(0) returns the coefficient for this formula. Y multiplies the result
                        // by V^1.852, and local losses are added.
                        return Math.Pow(1 / (0.849 * La(0) * Math.Pow(d / 4, 0.63)), 1.8518518518518516) * Pipe[m].L +
                               Pipe[m].kms / (2 * g);
                }

            }
            if (TYPE_ELEMENT == TType.LinkUnknown) return AddonDbl(x, "S");
            // 129600 divided by the fourth power of the bore in millimetres. Dv = 0.05 gives
            // 129600 / 50^4 = 0.020736.
            if (TYPE_ELEMENT == TType.Orifice) return 129600 / Math.Pow(Orifice[m].Dv / 0.001, 4);
            if (TYPE_ELEMENT == TType.Heater)
            {
                // Free area of the shell: the circle of diameter dn minus n tubes of outer
                // diameter dt + 2th. The resistance is 1.1 / (3600 * area)^2.
                double S = (Math.PI * Math.Pow(Heater.dn[m], 2) / 4) - (Math.PI * Math.Pow(Heater.dt[m] + Heater.th[m] * 2, 2) / 4 * Heater.n[m]);
                return 1.1 / Math.Pow(3600 * S, 2);
            }
            if (TYPE_ELEMENT == -TType.Heater)
            {
                // The second part flows through n tubes of inner diameter dt.
                double S = Math.PI * Math.Pow(Heater.dt[m], 2) / 4 * Heater.n[m];
                return 0.53 / Math.Pow(3600 * S, 2);
            }
            // In Pressure units the link's stored s is scaled by (3600 / ro)^2.
            if (TYPE_ELEMENT == TType.LinkSimple || TYPE_ELEMENT == TType.PipeL) return (Units == TUnits.Pressure) ? LinkSimple[m].s * Math.Pow((3600 / ro), 2) : LinkSimple[m].s;
            if (TYPE_ELEMENT == TType.Valve) return Valve[m].dzeta / (2 * g);
            // Regulators return their current s, which starts at smin and is changed by NewS.
            if (TYPE_ELEMENT == TType.AVQ || TYPE_ELEMENT == TType.AVD || TYPE_ELEMENT == TType.AVS) return AV[m].s;
            if (TYPE_ELEMENT == TType.AVUser) return AVUser[m].s;
            if (TYPE_ELEMENT == TType.Pump)
            {
                double a3 = Pump[m].a3, a2 = Pump[m].a2, a1 = Pump[m].a1;
                // In Pressure units the pump flow is first turned from mass into hourly volume x /
                // ro * 3600 to match the units of a1 to a3.
                if (Units == TUnits.Pressure) x = x / ro * 3600;
                // Flow-dependent part of the curve, a1 x + a2 x|x| + a3 x^3. Y adds a0 to it.
                return a1 * x + a2 * x * abs(x) + a3 * x * x * x;
            }
            // Compressors return a2, which Y and f use as a quadratic coefficient.
            if (TYPE_ELEMENT == TType.Comp) return Comp[m].a2;
            return 0;
        }

        /// <summary>
        /// Updates the resistance of a pressure regulator from the current flow x and the end
        /// pressures p1 and p2, never setting it below smin. Only AVD and AVQ elements change.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(true)]
        public void NewS(double x, double p1, double p2)
        {
            if (TYPE_ELEMENT == TType.AVD)
            {
                if (x > 0 && p1 > p2)
                {
                    // AVD limits the pressure after the element to u: s = (p1 - min(p2, u)) / x^2.
                    // With p1 = 50, p2 = 30, u = 20 and x = 2, s = 30 / 4 = 7.5, raised to smin if
                    // smin is larger. Nothing changes unless x > 0 and p1 > p2.
                    double s = (p1 - (p2 > AV[m].u ? AV[m].u : p2)) / (x * x);
                    AV[m].s = (s < AV[m].smin) ? AV[m].smin : s;
                }
            }
            if (TYPE_ELEMENT == TType.AVQ)
            {
                // AVQ caps the flow used at u: s = (p1 - p2) / min(u, |x|)^2. p1 = 50, p2 = 30, u
                // = 1 and x = 2 give s = 20.
                x = abs(x);
                if (p1 > p2)
                {
                    double v = (AV[m].u < x) ? AV[m].u : x;
                    double s = (p1 - p2) / (v * v);
                    AV[m].s = (s < AV[m].smin) ? AV[m].smin : s;
                }
            }
        }

        #endregion

        #region Водоводы

        /// <summary>
        /// Velocity 4|x| / (pi d^2 ro) from mass flow x for pipes and valves. For example, x = 10,
        /// d = 0.1 and ro = 1000 give 1.273. The result is never negative; add-ons answer through
        /// their own V, and any other type gets 1.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(true)]
        public double V(double x)
        {
            double d = 0.1;
            switch (TYPE_ELEMENT)
            {
                case TType.LinkUnknown:
                    return AddonDbl(x, "V");
                case TType.Pipe:
                    d = Pipe[m].dv;
                    break;
                case TType.Valve:
                    d = Valve[m].Dv;
                    break;
                default:
                    return 1;
            }
            return 4 * abs(x) / (d * d * Math.PI * ro);
        }

        /// <summary>
        /// Inverse of V: mass flow v * pi d^2 ro / 4 for velocity v, with the sign of v kept. Xv(1)
        /// is the flow per unit velocity, which S, X and f use as a scale factor. Types other than
        /// pipe and valve return 1.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(true)]
        public double Xv(double v)
        {
            double d = 0.1;
            switch (TYPE_ELEMENT)
            {
                case TType.Pipe:
                    d = Pipe[m].dv;
                    break;
                case TType.Valve:
                    d = Valve[m].Dv;
                    break;
                default:
                    return 1;
            }
            return v * d * d * Math.PI * ro / 4;
        }

        #endregion

        /// <summary>
        /// Head change with the start pressure pn. LinkSimple gives s x|x|. The simple compressor
        /// model gives a2 x|x| minus (a0 - 1) pn|pn|. Other types and compressor models return 0.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(true)]
        public double Yn(double pn, double x)
        {
            double y = 0;
            if (TYPE_ELEMENT == TType.LinkSimple)
            {
                y = LinkSimple[m].s * x * abs(x);
            }
            if (TYPE_ELEMENT == TType.Comp)
            {
                double a2 = Comp[m].a2;
                double a0 = Comp[m].a0;
                if (formulaComp == TFormula.SimpleComp)
                {
                    y = a2 * x * abs(x) - (a0 * pn * abs(pn) - pn * abs(pn));
                }

            }

            return y;
        }

        /// <summary>
        /// Flow through the selected element from its end pressures pn and pk. Pipes, links, valves
        /// and pumps solve X on the pressure difference; compressors use closed forms; other types
        /// return 0.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(true)]
        public double Xnk(double pn, double pk)
        {
            double x = 0;

            // открытый и закрытый трубопроводы, а также акведук, гаситель и редуцир. клапан
            if (TYPE_ELEMENT == TType.Pipe || TYPE_ELEMENT == TType.LinkSimple || TYPE_ELEMENT == TType.Valve || TYPE_ELEMENT == TType.Pump)
            {
                double Py = 0;
                // The squared form uses pn|pn| - pk|pk|, so pn = 5 and pk = 3 give 25 - 9 = 16
                // instead of 2.
                if (formula == TFormula.GasHigh || formula == TFormula.P2_SXX)
                    Py = pn * abs(pn) - pk * abs(pk);
                else
                    Py = pn - pk;

                // X starts from and updates the shared field x, so repeated calls continue from
                // the last flow.
                x = X(Py);
            }

            // Pk = 0 //////////////////////////////////////////////////////////////////////////////////////////
            if (TYPE_ELEMENT == TType.Comp)
            {
                double a2 = Comp[m].a2;
                double a1 = Comp[m].a1;
                double a0 = Comp[m].a0;
                if (formulaComp == TFormula.SimpleComp)
                {
                    // Simple compressor: x^2 = (a0 pn|pn| - pk|pk|) / a2, with the sign kept. a0 =
                    // 2, pn = 3, pk = 4 and a2 = 1 give y = 18 - 16 = 2 and x = 1.414.
                    double y = (a0 * pn * abs(pn) - pk * abs(pk)) / a2;
                    x = sqrt(abs(y)) * sign(y);
                }
                if (formulaComp == TFormula.ModernComp)
                {
                    // Modern compressor: the a1 term is completed into a square, so the root is
                    // shifted by b = a1 pn / (2 a2).
                    double y = (a0 + pow(a1, 2) / (4 * a2)) * pn * abs(pn) - pk * abs(pk);
                    double b = a1 / (2 * a2) * pn;
                    x = sqrt(abs(y / a2)) * sign(y / a2) + b;
                }
            }
            // Pk = 0 //////////////////////////////////////////////////////////////////////////////////////////

            return x;
        }

        #region Добавление элементов
        /// <summary>
        /// dv and th come in millimetres, and the stored dv is the inner diameter in metres, (dv -
        /// 2th) / 1000; 108 and 4 give 0.1. ds, dn and k are also stored in metres. The typed slot,
        /// type code and data object are appended at the same index in the three global lists.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(true)]
        public void AddPipe(byte st, double dv, double l, byte cover = 0, double th = 0, bool old = false, double kms = 0, double ds = 0, double dn = 0, double k = 0, double mse = 0)
        {
            iElement.Add(iPipe); idElement.Add(TType.Pipe); iPipe++;
            Pipe.Add(new TPipe() { st = st, cover = cover, dv = (dv - th * 2) * 0.001, L = l, old = old, kms = kms, ds = ds * 0.001, dn = dn / 1000, k = k / 1000, mse = mse });
            Links.Add(Pipe[Pipe.Count - 1]);
        }

        /// <summary>
        /// A link with a fixed coefficient s and a constant H, which Y subtracts and X adds back.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(true)]
        public void AddLink(double s, double H = 0)
        {
            iElement.Add(iLinkSimple); idElement.Add(TType.LinkSimple); iLinkSimple++;
            LinkSimple.Add(new TLinkSimple() { s = s, H = H });
            Links.Add(LinkSimple[LinkSimple.Count - 1]);
        }

        /// <summary>
        /// Shares the LinkSimple list and counter, but gets type PipeL, for which Y is linear: S(0)
        /// * x.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(true)]
        public void AddLink1(double s)
        {
            iElement.Add(iLinkSimple); idElement.Add(TType.PipeL); iLinkSimple++;
            LinkSimple.Add(new TLinkSimple() { s = s });
            Links.Add(LinkSimple[LinkSimple.Count - 1]);
        }

        /// <summary>
        /// The diameter is converted from millimetres to metres. S uses dzeta / (2g) as the loss
        /// coefficient.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(true)]
        public void AddValve(double Dv, double dzeta)
        {
            iElement.Add(iValve); idElement.Add(TType.Valve); iValve++;
            Valve.Add(new TValve() { Dv = Dv * 0.001, dzeta = dzeta });
            Links.Add(Valve[Valve.Count - 1]);
        }

        /// <summary>
        /// Regulator that caps the flow at x. AVQ, AVD and AVS share the AV list and the iAV
        /// counter, and each starts with s = smin.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(true)]
        public void AddAVQ(double smin, double x)
        {
            iElement.Add(iAV); idElement.Add(TType.AVQ); iAV++;
            AV.Add(new TAV() { smin = smin, u = x, s = smin });
            Links.Add(AV[AV.Count - 1]);
        }

        /// <summary>
        /// X for this type returns u whatever y is, and Tk subtracts the four loads. T_inside and
        /// T_outside are only stored here.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(true)]
        public void AddAVUser(double smin, double x, double Qo, double Qv, double Qg, double Qt, double T_inside, double T_outside)
        {
            iElement.Add(iAVUser); idElement.Add(TType.AVUser); iAVUser++;
            AVUser.Add(new TAVUser()
            {
                smin = smin,
                s = smin,
                u = x,
                Qo = Qo,
                Qg = Qg,
                Qt = Qt,
                Qv = Qv,
                T_inside = T_inside,
                T_outside = T_outside
            });
            Links.Add(AVUser[AVUser.Count - 1]);
        }

        /// <summary>
        /// For AVD, u holds the pressure limit p that NewS applies.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(true)]
        public void AddAVD(double smin, double p)
        {
            iElement.Add(iAV); idElement.Add(TType.AVD); iAV++;
            AV.Add(new TAV() { smin = smin, s = smin, u = p });
            Links.Add(AV[AV.Count - 1]);
        }

        [System.Runtime.InteropServices.ComVisible(true)]
        public void AddAVS(double smin, double p)
        {
            iElement.Add(iAV); idElement.Add(TType.AVS); iAV++;
            AV.Add(new TAV() { smin = smin, s = smin, u = p });
            Links.Add(AV[AV.Count - 1]);
        }

        [System.Runtime.InteropServices.ComVisible(true)]
        public void AddOrifice(double Dv)
        {
            iElement.Add(iOrifice); idElement.Add(TType.Orifice); iOrifice++;
            Orifice.Add(new TOrifice() { Dv = Dv * 0.001 });
            Links.Add(Orifice[Orifice.Count - 1]);
        }

        /// <summary>
        /// Coefficients of the head curve a0 + a1 x + a2 x|x| + a3 x^3, used by S, Y, X and f.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(true)]
        public void AddPump(double a0, double a1, double a2, double a3)
        {
            iElement.Add(iPump); idElement.Add(TType.Pump); iPump++;
            Pump.Add(new TPump() { a0 = a0, a1 = a1, a2 = a2, a3 = a3 });
            Links.Add(Pump[Pump.Count - 1]);
        }

        /// <summary>
        /// Coefficients of the compressor forms used by Y, Yn, Xnk and the derivatives; a3 is
        /// stored but not read in the formulas here.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(true)]
        public void AddComp(double a0, double a1, double a2, double a3)
        {
            iElement.Add(iComp); idElement.Add(TType.Comp); iComp++;
            Comp.Add(new TComp() { a0 = a0, a1 = a1, a2 = a2, a3 = a3 });
            Links.Add(Comp[Comp.Count - 1]);
        }

        /// <summary>
        /// Registers an external object. Its S, V, X, Y and F members are called by name through
        /// AddonDbl.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(true)]
        public void AddLink(object id)
        {
            iElement.Add(iLinkUnknown); idElement.Add(TType.LinkUnknown); iLinkUnknown++;
            LinkUnknown.Add(new TLinkUnknown() { o = id });
            Links.Add(LinkUnknown[LinkUnknown.Count - 1]);
        }

        [System.Runtime.InteropServices.ComVisible(true)]
        public void AddHeater(double dn, double dt, double th, int n)
        {
            // A heater takes two global link slots with type codes 7 and -7, but only one set of
            // heater data. Both slots point to the same index iHeater, and both Links entries
            // are the Heater object.
            iElement.Add(iHeater); idElement.Add(TType.Heater); //Первая часть нагревателя - ТРУБЫ вход
            iElement.Add(iHeater); idElement.Add(-TType.Heater);//Вторая часть нагревателя - ТРУБЫ выход
            Links.Add(Heater); Links.Add(Heater);
            iHeater++;
            // Heater dimensions are converted from millimetres to metres and appended to the
            // parallel lists of the single Heater object.
            Heater.dn.Add(dn * 0.001);
            Heater.dt.Add(dt * 0.001);
            Heater.th.Add(th * 0.001);
            Heater.n.Add(n);
        }

        #endregion

        /// <summary>
        /// Deletes the selected element from its typed list and the three global lists, then
        /// renumbers the later entries of the same typed list. m and TYPE_ELEMENT still describe
        /// the removed element afterwards, so Link must be set again before further calculations.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(true)]
        public void Remove()
        {
            // Links loses its entry first. For a heater, the case below removes the second slot
            // from all three lists itself; the removal of the selected index from iElement and
            // idElement follows the switch.
            Links.RemoveAt(_link_index);
            switch (TYPE_ELEMENT)
            {
                case TType.Pipe:
                    Pipe.RemoveAt(m);
                    iPipe--;
                    break;
                case TType.LinkSimple:
                case TType.PipeL:
                    LinkSimple.RemoveAt(m);
                    iLinkSimple--;
                    break;
                case TType.Valve:
                    Valve.RemoveAt(m);
                    iValve--;
                    break;
                case TType.Comp:
                    Comp.RemoveAt(m);
                    iComp--;
                    break;
                case TType.Pump:
                    Pump.RemoveAt(m);
                    iPump--;
                    break;
                case TType.Orifice:
                    Orifice.RemoveAt(m);
                    iOrifice--;
                    break;
                case TType.AVQ:
                case TType.AVD:
                case TType.AVS:
                    AV.RemoveAt(m);
                    iAV--;
                    break;
                case TType.AVUser:
                    AVUser.RemoveAt(m);
                    iAVUser--;
                    break;
                case TType.LinkUnknown:
                    LinkUnknown.RemoveAt(m);
                    iLinkUnknown--;
                    break;
                case TType.Heater:
                case -TType.Heater:
                    // A heater's two parts share one set of data, so the slot of its other part,
                    // just after the first part or just before the second, goes with it.
                    Heater.dn.RemoveAt(m);
                    Heater.dt.RemoveAt(m);
                    Heater.th.RemoveAt(m);
                    Heater.n.RemoveAt(m);
                    iHeater--;
                    if (TYPE_ELEMENT == -TType.Heater) _link_index--;
                    Links.RemoveAt(_link_index);
                    iElement.RemoveAt(_link_index);
                    idElement.RemoveAt(_link_index);
                    break;
            }
            iElement.RemoveAt(_link_index);
            idElement.RemoveAt(_link_index);
            // After removing one entry, every later entry of the same typed list moves down one
            // slot in it, so its stored slot index is decremented. For example, pipes at slots
            // 2 and 3 become slots 1 and 2 when slot 1 is removed. Entries of other lists keep
            // their slots.
            for (int i = _link_index; i < idElement.Count; i++)
                if (TypedList(idElement[i]) == TypedList(TYPE_ELEMENT))
                    iElement[i] = iElement[i] - 1;
        }

        // Types 5 and 10 share LinkSimple, 8, 9 and 12 share AV, and 7 and -7 the Heater lists.
        private int TypedList(int type)
        {
            if (type == TType.PipeL) return TType.LinkSimple;
            if (type == -TType.Heater) return TType.Heater;
            if (type == TType.AVD || type == TType.AVS) return TType.AVQ;
            return type;
        }

        /// <summary>
        /// Empties iElement and idElement and replaces the typed lists with new ones, resetting
        /// their counters, so any list a client read earlier keeps its old contents. The AVUser
        /// list and its counter, Nodes and the settings are not touched.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(true)]
        public void Clear()
        {
            iElement.Clear();
            idElement.Clear();

            iPipe = 0;
            iLinkSimple = 0;
            iValve = 0;
            iPump = 0;
            iComp = 0;
            iOrifice = 0;
            iHeater = 0;
            iLinkUnknown = 0;
            iAV = 0;

            Pipe = new System.Collections.Generic.List<TPipe>();
            LinkSimple = new System.Collections.Generic.List<TLinkSimple>();
            Valve = new System.Collections.Generic.List<TValve>();
            AV = new System.Collections.Generic.List<TAV>();
            Pump = new System.Collections.Generic.List<TPump>();
            Comp = new System.Collections.Generic.List<TComp>();
            Orifice = new System.Collections.Generic.List<TOrifice>();
            Heater = new THeater();
            LinkUnknown = new System.Collections.Generic.List<TLinkUnknown>();
            Links = new System.Collections.Generic.List<object>();
        }

        /// <summary>
        /// Head or pressure change across the selected element for flow x; X is its inverse and f
        /// its derivative. Most non-pipe elements use S(0) x|x|. Pumps add a0 to S, compressors
        /// subtract a0, and links subtract H.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(true)]
        public double Y(double x)
        {
            if (TYPE_ELEMENT == TType.Pipe)
            {
                // Zero flow gives zero loss, and also keeps V = 0 out of the friction formulas.
                if (x == 0) return 0;
                switch (formula)
                {
                    case TFormula.Shevelev:
                    case TFormula.KolbrukWhite:
                    case TFormula.Altshul:
                    case TFormula.Shifrinson:
                    case TFormula.PrandtlNikuradze:
                    case TFormula.Blazius:
                    case TFormula.Churchill:
                        return S(x) * V(x) * V(x) * sign(x);
                    case TFormula.Shevelev2:
                        return S(x) * x / ro * abs(x) / ro;
                    case TFormula.GasLow:
                        double y = 0;
                        // The flow exponent is 1 up to Re 2000, 2.333 up to 4000, and 2 above.
                        if (Re(x) <= 2000) y = S(x) * x / ro * 3600;
                        else if (Re(x) > 2000 && Re(x) <= 4000) y = S(x) * pow(abs(x) / ro * 3600, 2.333) * sign(x);
                        else if (Re(x) > 4000) y = S(x) * x / ro * 3600 * abs(x) / ro * 3600;
                        return y;
                    case TFormula.GasHigh:
                        // q is the hourly volume, squared with its sign kept.
                        double q = x / ro * 3600;
                        return S(x) * q * abs(q);
                    case TFormula.HazenWilliams:
                        return S(0) * pow(V(x), 1.8518518518518516) * sign(x);
                }
            }
            if (TYPE_ELEMENT == TType.Orifice) return S(0) * x * abs(x);
            if (abs(TYPE_ELEMENT) == TType.Heater) return S(0) * x * abs(x);
            // s x|x| - H. H shifts the curve by a constant, and X adds it back before taking the
            // root.
            if (TYPE_ELEMENT == TType.LinkSimple) return S(0) * x * abs(x) - LinkSimple[m].H;
            if (TYPE_ELEMENT == TType.PipeL) return S(0) * x;
            if (TYPE_ELEMENT == TType.Valve)
            {
                if (x == 0) return 0;
                return S(0) * V(x) * V(x) * sign(x);
            }
            if (TYPE_ELEMENT == TType.AVQ || TYPE_ELEMENT == TType.AVD || TYPE_ELEMENT == TType.AVS || TYPE_ELEMENT == TType.AVUser) return S(0) * x * abs(x);
            // a0 plus the curve part from S, which already includes the unit conversion.
            if (TYPE_ELEMENT == TType.Pump) return Pump[m].a0 + S(x);
            if (TYPE_ELEMENT == TType.Comp) return Comp[m].a2 * x * abs(x) - Comp[m].a0;
            if (TYPE_ELEMENT == TType.LinkUnknown) return AddonDbl(x, "Y");
            return 0;
        }


        /// <summary>
        /// For each global index, the slot inside the element's typed list. idElement holds the
        /// type code and Links the data object at the same index.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(true)] public System.Collections.Generic.List<int> iElement;
        [System.Runtime.InteropServices.ComVisible(true)] public System.Collections.Generic.List<int> idElement;

        /// <summary>
        /// Counters of the typed lists, matching their lengths. Add methods use them as the new
        /// slot, and Remove decrements them.
        /// </summary>
        private int iPipe;
        private int iLinkSimple;
        private int iValve;
        private int iPump;
        private int iComp;

        private int iOrifice;
        private int iHeater;
        private int iLinkUnknown;

        private int iAV;

        private int iAVUser;
        [System.Runtime.InteropServices.ComVisible(true)]
        public System.Collections.Generic.List<TPipe> Pipe;
        [System.Runtime.InteropServices.ComVisible(true)]
        public System.Collections.Generic.List<TLinkSimple> LinkSimple;
        [System.Runtime.InteropServices.ComVisible(true)]
        public System.Collections.Generic.List<TValve> Valve;
        [System.Runtime.InteropServices.ComVisible(true)]
        public System.Collections.Generic.List<TAV> AV;
        [System.Runtime.InteropServices.ComVisible(true)]
        public System.Collections.Generic.List<TAVUser> AVUser;
        [System.Runtime.InteropServices.ComVisible(true)]
        public System.Collections.Generic.List<TPump> Pump;
        [System.Runtime.InteropServices.ComVisible(true)]
        public System.Collections.Generic.List<TComp> Comp;

        #region Свойства УУВ

        [System.Runtime.InteropServices.ComVisible(true)]
        public System.Collections.Generic.List<TOrifice> Orifice;
        /// <summary>
        /// One object for all heaters, with the parallel lists dn, dt, th and n indexed by heater
        /// slot.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(true)]
        public THeater Heater;
        [System.Runtime.InteropServices.ComVisible(true)]
        public System.Collections.Generic.List<TLinkUnknown> LinkUnknown;

        /// <summary>
        /// Data object for each global index. Both heater slots hold the Heater object.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(true)]
        public System.Collections.Generic.List<object> Links;

        #endregion

        #region Свойства деления

        /// <summary>
        /// Tolerance of the iterations in X, set through Eps.
        /// </summary>
        private double e;

        #endregion

        #region Элементы АЗС

        /// <summary>
        /// When false, AVQ elements act as plain s x|x| resistances: X no longer caps the flow at
        /// u, and f keeps the quadratic slope.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(true)]
        public bool isEnabledAV;

        #endregion


        #region Необходимые свойства для решения системы уравнений

        /// <summary>
        /// The setter rejects 0 and negative values with ArgumentException.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(true)]
        public double Eps
        {
            get
            {
                return e;
            }
            set
            {
                if (value <= 0)
                    throw new System.ArgumentException();
                else
                    e = value;
            }
        }

        #endregion



        #region X
        /// <summary>
        /// Функция расчета нелинейного пожятия X[y]
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(true)]
        public double X(double y)
        {
            // Inverse of Y: the flow that produces the change y. Shifrinson, HazenWilliams, the
            // non-pipe resistances and pumps without a3 use closed forms. The other pipe formulas
            // and pumps with a3 iterate from the field x, recording residuals in u and steps in w.
            if (TYPE_ELEMENT == TType.Pipe)
            {
                // Zero change gives zero flow without touching x. For Shifrinson, La does not
                // depend on flow, so the velocity is sqrt(|y| / S) and Xv turns it into flow. For
                // HazenWilliams, 0.54 is close to the reciprocal of Y's exponent 1.852.
                if (y == 0) return 0;
                else if (formula == TFormula.Shifrinson)
                    return Xv(sqrt(abs(y) / S(0))) * sign(y);
                else if (formula == TFormula.HazenWilliams)
                    return Xv(pow(abs(y) / S(0), 0.54)) * sign(y);
                else
                {
                    // 1. Начальное приближение ///////////////////////////////////////
                    if (formula == TFormula.Shevelev || formula == TFormula.KolbrukWhite || formula == TFormula.Altshul || formula == TFormula.GasLow || formula == TFormula.GasHigh
                        || formula == TFormula.PrandtlNikuradze || formula == TFormula.Blazius || formula == TFormula.Churchill)
                        if (x == 0)
                        {
                            // First guess from y = La L v^2 / (2 g d) with La taken as 0.01: v =
                            // sqrt(|y| 2 g d / (0.01 L)), converted to flow by Xv. It is used only
                            // when x is 0.
                            x = Math.Sqrt(Math.Abs(y) * Pipe[m].dv * 2 * g / (0.01 * Pipe[m].L)) * sign(y);
                            x = Xv(x);
                        }

                    // Формула Зеленко
                    if (formula == TFormula.Shevelev2)
                        if (x == 0) x = Xv(1);

                    if (Protocol) WriteLine("Начальное приближение x0=" + x);
                    WriteLine();

                    List<double> u, w;
                    u = new System.Collections.Generic.List<double>();
                    w = new System.Collections.Generic.List<double> { 0 };  // Начальное значение w
                    u.Add(y - Y(x));    // Невязка

                    iter = 0;      // Кол-во итераций
                    bool end;          // Условие выхода из цикла по точности

                    do
                    {
                        // 3. Выбор точности вычислений
                        end = true;
                        iter++;   // Количество повторений



                        // 4. Метод простой итерации
                        if (method == 1 || (method == 3 && iter == 1))
                        {
                            // A simple step solves y = S * term with S held at the current x. y /
                            // S is v^2, the volume flow squared or the gas flow power, so the
                            // matching root is taken and converted back to mass flow for each
                            // formula.
                            double w0 = y / S(x);
                            if (formula == TFormula.Shevelev || formula == TFormula.Shevelev2 || formula == TFormula.KolbrukWhite || formula == TFormula.Altshul ||
                                formula == TFormula.PrandtlNikuradze || formula == TFormula.Blazius || formula == TFormula.Churchill ||
                                (formula == TFormula.GasLow && Re(x) > 4000) || formula == TFormula.GasHigh)
                                w0 = sqrt(abs(w0)) * sign(y);

                            if (formula == TFormula.GasLow && Re(x) >= 2000 && Re(x) <= 4000)
                                w0 = pow(abs(w0), 1 / 2.333) * sign(y);

                            if (formula == TFormula.Shevelev || formula == TFormula.KolbrukWhite || formula == TFormula.Altshul || formula == TFormula.PrandtlNikuradze || formula == TFormula.Blazius || formula == TFormula.Churchill)
                                w0 = Xv(w0);

                            if (formula == TFormula.Shevelev2)
                                w0 *= ro;

                            if (formula == TFormula.GasLow || formula == TFormula.GasHigh)
                                w0 = w0 * ro / 3600;

                            // w records the change of x and u the new residual.
                            w.Add(x - w0);
                            x = w0;
                            u.Add(y - Y(x));
                        } // Метод простой итерации конец

                        // 5. Метод Ньютона
                        if (method == 2 || (method == 3 && iter > 1))
                        {
                            // Newton step: the residual is divided by the derivative f at the
                            // current x. When f returns 0, as it does for x = 0, the step is
                            // infinite or NaN.
                            w.Add((y - Y(x)) / f(x));
                            x = x + w[w.Count - 1];
                            u.Add(y - Y(x));
                        } // метод Ньютона конец


                       // The loop continues while both the last step and the last residual exceed
                       // e, and also while the residual is above 0.01 percent of y; with y = 10, a
                       // residual of 0.0005 (0.005 percent) passes. Reaching lim stops it
                       // regardless.
                       if (Math.Abs(w[w.Count - 1]) > e && Math.Abs(u[u.Count - 1]) > e) end = false;
                       if (end) if (Math.Abs(u[u.Count - 1] / y * 100) > 0.01) end = false;

                       if (iter >= lim) end = true;
                    }
                    while (!end);


                    // With Protocol on, the residuals, the steps and their base-10 logarithms are
                    // written out, one line per iteration.
                    if (Protocol)
                    {
                        WriteLine("Невязка");
                        for (int _i = 0; _i < u.Count; _i++)
                            WriteLine("u" + _i + "=" + u[_i]);
                        WriteLine();
                        WriteLine("Изменение");
                        for (int _i = 0; _i < w.Count; _i++)
                            WriteLine("w" + _i + "=" + w[_i]);
                        WriteLine();
                        WriteLine("Невязка Log10(u)");
                        for (int _i = 0; _i < u.Count; _i++)
                            WriteLine(Math.Log10(Math.Abs(u[_i])).ToString());
                        WriteLine();
                        WriteLine("Изменение Log10(w)");
                        for (int _i = 0; _i < w.Count; _i++)
                            WriteLine(Math.Log10(Math.Abs(w[_i])).ToString());
                        WriteLine();
                    }

                    return x;      // Выдаем решение
                }
            }

            if (TYPE_ELEMENT == TType.LinkUnknown) return AddonDbl(y, "X");
            // Quadratic resistances invert in closed form: x = sqrt(|y| / S) with the sign of y.
            if (TYPE_ELEMENT == TType.Orifice) return sqrt(abs(y / S(0))) * sign(y);
            if (abs(TYPE_ELEMENT) == TType.Heater) return sqrt(abs(y / S(0))) * sign(y);
            // Inverts s x|x| - H. With s = 2, H = 4 and y = 14, x = sqrt(18 / 2) = 3, and Y(3) =
            // 18 - 4 = 14. This holds in head units, where S(0) equals s.
            if (TYPE_ELEMENT == TType.LinkSimple) return sqrt(abs(y + LinkSimple[m].H) / S(0)) * sign(y + LinkSimple[m].H);
            // Y is linear for PipeL, so x = y / S.
            if (TYPE_ELEMENT == TType.PipeL) return y / S(0);
            // The valve's S acts on velocity, so the root is a velocity, which Xv turns into flow.
            if (TYPE_ELEMENT == TType.Valve) return Xv(sqrt(abs(y / S(0))) * sign(y));
            if (TYPE_ELEMENT == TType.AVQ)
            {
                double u1 = AV[m].u;
                // Flow cap: if y would push more than u through the current s, that is y / u^2 >
                // S, the result is u. With u = 2, S = 1 and y = 10, 10 / 4 > 1, so 2 is returned
                // instead of sqrt(10) = 3.16.
                if (y / (u1 * u1) > S(0) && isEnabledAV) return u1;
                else return sqrt(abs(y) / S(0)) * sign(y);
            }

            if (TYPE_ELEMENT == TType.AVUser)
            {
                double u1 = AVUser[m].u;
                // AVUser returns its set flow u whatever y is.
                return u1;

            }

            if (TYPE_ELEMENT == TType.AVD || TYPE_ELEMENT == TType.AVS) return sqrt(abs(y) / S(0)) * sign(y);

            // Насос
            if (TYPE_ELEMENT == TType.Pump)
                if (Pump[m].a3 != 0)
                {
                    // Cubic pump: start at x = 1 in the shared field, take one fixed-point step
                    // that divides y - a0 by the slope terms of the curve, then take Newton steps
                    // with f. The stopping rule is the same as for pipes.
                    x = 1;

                    List<double> u = new System.Collections.Generic.List<double>();
                    List<double> w = new System.Collections.Generic.List<double> { 0 };  // Начальное значение w
                    u.Add(y - Y(x));    // Невязка

                    double a3 = Pump[m].a3, a2 = Pump[m].a2, a1 = Pump[m].a1, a0 = Pump[m].a0;

                    iter = 0;      // Кол-во итераций
                    bool end;          // Условие выхода из цикла по точности

                    do
                    {
                        // 3. Выбор точности вычислений
                        end = true;
                        iter++;   // Количество повторений

                        // 4. Метод простой итерации
                        if (iter == 1)
                        {
                            double w0 = (y - a0) / (a1 + a2 * abs(x) + a3 * abs(x) * x);
                            w.Add(x - w0);
                            x = w0;
                            u.Add(y - Y(x));
                        } // Метод простой итерации конец

                        // 5. Метод Ньютона

                        w.Add((y - Y(x)) / f(x));
                        x = x + w[w.Count - 1];
                        u.Add(y - Y(x));
                        // метод Ньютона конец


                        if (abs(w[w.Count - 1]) > e && abs(u[u.Count - 1]) > e) end = false;
                        if (end)
                            if (abs(u[u.Count - 1] / y * 100) > 0.01)
                                end = false;

                        if (iter >= lim) end = true;
                    }
                    while (!end);

                    return x;      // Выдаем решение

                }
                else
                {
                    double a2 = Pump[m].a2, a1 = Pump[m].a1, a0 = Pump[m].a0;
                    // Without a3, the curve a0 + a1 x + a2 x^2 is solved directly. With a1 = 0,
                    // x^2 = (y - a0) / a2; for example a0 = 10, a2 = -1 and y = 6 give 4, so x =
                    // 2.
                    if (a1 == 0)
                    {
                        x = (-a0 + y) / (a2);
                        x = sqrt(abs(x)) * sign(x);
                    }
                    else
                    {
                        // Otherwise the quadratic a2 x^2 + a1 x + (a0 - y) = 0 has the roots -c ±
                        // sqrt(d), with c = a1 / (2 a2) and d = c^2 - (a0 - y) / a2. The sign in
                        // front of the root is sign(d) * sign(c).
                        double c = a1 / (2 * a2);
                        double d = c * c - (a0 - y) / a2;
                        x = -c + sign(d) * sqrt(abs(d))*sign(c);
                    }

                    // In Pressure units the hourly volume is turned back into mass flow.
                    if (Units == TUnits.Pressure) return x * ro / 3600;
                    return x;
                }

            return 0;
        }
        #endregion

        #region Расчет материального уравнения на водоводе
        /// <summary>
        /// Расчет материального уравнения в водоводе
        /// </summary>
        /// <returns>Асолютный расход в m^3 / с</returns>
        [System.Runtime.InteropServices.ComVisible(true)]
        public double Vh(double H, double mu)
        {
            // sqrt(2 g H / (ro g)) reduces to sqrt(2 H / ro), scaled by the mu argument, which
            // hides the viscosity field.
            return Math.Sqrt(2 * g * H / (ro * g)) * mu;
        }
        #endregion

        #region mu_PourOut
        /// <summary>
        /// Codes for mu_PourOut, returned as constants.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(true)]
        public byte e_Jukovskii { get { return 0; } }
        [System.Runtime.InteropServices.ComVisible(true)]
        public byte e_Altshul { get { return 1; } }
        /// <summary>
        /// Расчет сопротивления при истечении
        /// </summary>
        /// <param name="e_formula">Формула расчета потерь в трубе Жуковского или Альтшуля</param>
        /// <returns></returns>
        [System.Runtime.InteropServices.ComVisible(true)]
        public double mu_PourOut(byte e_formula)
        {
            // Returns fi * sqrt(1 / (1 + 0.063)), with fi picked by e_formula. For e_Jukovskii, fi
            // = pi / (pi + (40 degrees in radians) / tan 20 degrees) = 3.1416 / (3.1416 + 0.6981 /
            // 0.3640), about 0.621, giving about 0.602. Any other code leaves fi at 0, so the
            // result is 0.
            double d = Math.PI / 180;
            double fi = 0;
            if (e_formula == e_Jukovskii) fi = Math.PI / (Math.PI + 40 * d / Math.Tan(20 * d));
            if (e_formula == e_Altshul) fi = 0.6577551020408162;
            double k = 0.063;
            return fi * Math.Sqrt(1.0 / (1.0 + k));
        }
        #endregion

        #region Производная S[x] по x
        /// <summary>
        /// Derivative of Y with respect to x, used by the Newton steps of X and by dudx. It is
        /// evaluated at |x|. For pipes the chain rule is used: with Y = S(v) v^2, dY/dx = (2S + v
        /// dS/dv) v dv/dx, where y holds dS/dv and V(1) is dv/dx.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(true)]
        public double f(double x)
        {
            // Аддоны
            if (TYPE_ELEMENT == TType.LinkUnknown) return AddonDbl(x, "F");

            if (x == 0)
                return 0;

            double y = 0;
            x = abs(x);
            double v = V(x);

            // Quadratic elements: the derivative of S x|x| is 2 S |x|.
            if (TYPE_ELEMENT == TType.Orifice) return 2 * S(0) * abs(x);
            if (abs(TYPE_ELEMENT) == TType.Heater) return 2 * S(0) * abs(x);
            if (TYPE_ELEMENT == TType.LinkSimple) return 2 * S(0) * abs(x);
            if (TYPE_ELEMENT == TType.PipeL) return S(0);

            if (TYPE_ELEMENT == TType.Pipe)
            {
                // Formula code 100 has its own expression, checked before the switch.
                if (formula == 100) return -0.04 * Pipe[m].L * V(1) / (2 * g * x * abs(x));

                byte st = Pipe[m].st;
                byte cover = Pipe[m].cover;
                double L = Pipe[m].L;
                double dv = Pipe[m].dv;
                bool old = Pipe[m].old;

                switch (formula)
                {
                    case TFormula.Shevelev:
                        // y is the derivative of the Shevelev S with respect to v. The cover and
                        // st cases mirror those of La.
                        if (cover == 1 || cover == 4) y = -0.0004180871559 * L / pow(dv, 1.19) / pow(1 + 3.51 / v, 0.81) / (v * v);
                        if (cover == 2 || cover == 3) y = -0.0001548134557 * L / pow(dv * v, 1.226);
                        if (cover == 0)
                        {
                            if ((st == 1 || st == 11 || st == 12 || st == 14 || st == 15) && !old)
                                y = -0.0012289428 * L / pow(dv, 1.226) / pow(1 + 0.684 / v, 0.774) / (v * v * g);
                            if ((st == 2 || st == 13) && !old)
                                y = -0.004825728 * L / pow(dv, 1.284) / pow(1 + 2.36 / v, 0.716) / (v * v * g);
                            if (st == 3 || st == 4 || st == 5)
                                y = -0.0003738990826 * L / pow(dv, 1.19) / pow(1 + 3.51 / v, 0.81) / (v * v);
                            if (st == 6 || st == 7 || st == 8 || st == 9 || st == 18 || st == 19 || st == 20)
                                y = -0.00151872 * L / pow(dv * v, 1.226) / g;
                            if (st == 10 || st == 17)
                                y = -0.0005350155963 * L / pow(dv, 1.19) / pow(1 + 3.51 / v, 0.81) / (v * v);
                            if (st == 16)
                                y = -0.0001682905199 * L / pow(dv, 1.226) / pow(v, 1.226);
                            if ((st == 1 || st == 11 || st == 12 || st == 14 || st == 15) && old)
                            {
                                // For old pipes with v of at least 1.2, La does not depend on v,
                                // so the extra term is 0.
                                if (v >= 1.2) y = 0;
                                else y = -0.002327895 * L / pow(dv, 1.3) / pow(1 + 0.867 / v, 0.7) / (v * v * g);
                            }
                        }
                        return (2 * S(x) + y * v) * v * V(1);

                    case TFormula.Shevelev2:
                        // Works in volume flow x / ro, and the result is scaled back to mass flow
                        // by L / ro.
                        x /= ro;
                        if (cover == 1 || cover == 4) y = 0.0031228000000000002 * Math.Pow(x, 0.85) / Math.Pow(dv, 4.89);
                        if (cover == 2 || cover == 3) y = 0.002183 * Math.Pow(x, 0.85) / Math.Pow(dv, 4.89);
                        if (cover == 0)
                        {
                            if ((st == 1 || st == 2 || st == 11 || st == 12 || st == 13 || st == 14 || st == 15) && !old)
                                y = 0.0034009999999999995 * Math.Pow(x, 0.9) / Math.Pow(dv, 5.1);
                            if (st == 3 || st == 4 || st == 5)
                                y = 0.002183 * Math.Pow(x, 0.85) / Math.Pow(dv, 4.89);
                            if (st == 10 || st == 17)
                                y = 0.0031228000000000002 * Math.Pow(x, 0.85) / Math.Pow(dv, 4.89);
                            if (st == 6 || st == 7 || st == 8 || st == 9 || st == 18 || st == 19 || st == 20)
                                y = 0.001866248 * Math.Pow(x, 0.774) / Math.Pow(dv, 4.774);
                            if (st == 16)
                                y = 0.0020294560000000002 * Math.Pow(x, 0.774) / Math.Pow(dv, 4.774);
                            if ((st == 1 || st == 2 || st == 11 || st == 12 || st == 13 || st == 14 || st == 15) && old)
                                y = 0.00347 * x / Math.Pow(dv, 5.3);
                            // Material codes with no case above get the same form as old pipes.
                            if (y == 0)
                                y = 0.00347 * x / Math.Pow(dv, 5.3);
                        }
                        y = y * L / ro;
                        return y;

                    case TFormula.KolbrukWhite:
                        // y is the derivative of the friction factor with respect to v, built from
                        // the same expression as La.
                        double p = 5.62124353 + pow(Re(x), -0.9) + 0.27 * ke / dv;
                        y = 2.529559588 * pow(log(10), 2) / (pow(log(p), 3) * p * pow(Re(x), 1.9));
                        return 2 * S(x) * v * V(1) + y * v * v * V(1);

                    case TFormula.Altshul:
                        y = -1.87 * nu / (pow(ke / dv + 68 / abs(Re(x)), 0.75) * abs(v) * v * dv);
                        return (2 * S(x) + y * v) * v * V(1);

                    case TFormula.Shifrinson:
                        return 2 * S(x) * v * V(1);

                    // y is built for each Re regime and converted to mass flow units. After the
                    // break it is the value returned at the end of the method.
                    case TFormula.GasLow:
                        dv *= 100;
                        if (Re(x) <= 2000)
                            y = 1.132e+06 / Math.Pow(dv, 4) * nu * ro * L;
                        else if (Re(x) > 2000 && Re(x) <= 4000)
                        {
                            x = x / ro * 3600;
                            y = 1.2038280000000001 * Math.Pow(x, 1.333) / (Math.Pow(dv, 5.333) * Math.Pow(nu, 0.333)) * ro * L;
                        }
                        else if (Re(x) > 4000)
                        {
                            x = x / ro * 3600;
                            y = 33154.5 * L * ro * nu / (Math.Pow(0.01 / dv + 1922 * nu * dv / x, 0.75) * Math.Pow(dv, 4));
                            y += 138 * Math.Pow(0.01 / dv + 1922 * nu * dv / x, 0.25) * x * L * ro / Math.Pow(dv, 5);
                        }
                        y = y / 9806.65 / ro * 3600;
                        break;

                    case TFormula.GasHigh:
                        dv *= 100;
                        double k3 = 0;
                        if (st == 6 || st == 7 || st == 8 || st == 9 || st == 18 || st == 19 || cover == 2)
                            k3 = 0.002;
                        else
                            k3 = 0.01;
                        double q = x / ro * 3600;
                        double g1 = g * 1000;
                        // GasHigh works in the hourly volume q, and the result is converted back
                        // to mass flow by 3600 / ro.
                        y = 0.01 * L * ro * nu / (pow(k3 / dv + 1922 * nu * dv / q, 0.75) * pow(dv, 4) * q * q);
                        if (Units == TUnits.Head) y /= g1;
                        double r = (2 * S(x) + y * q) * abs(q);
                        r = r / ro * 3600;
                        return r;

                    case TFormula.PrandtlNikuradze:
                        return 2 * S(x) * v * V(1);

                    case TFormula.HazenWilliams:
                        // Derivative of S v^1.852: 1.852 S v^0.852, times dv/dx.
                        return 1.8518518518518516 * S(0) * Math.Pow(v, 0.8518518518518516) * V(1);

                    case TFormula.Blazius:
                        y = -0.791 / Math.Pow(Re(x), 1.25);
                        return 2 * S(x) * v * V(1) + y * v * v * V(1);

                    // Derivative of the Churchill friction factor with respect to velocity,
                    // expanded into terms c1 to c5.
                    case TFormula.Churchill:
                        double c1 = 6.8719476736e+10 * pow(nu / V(x) / dv, 12);
                        double wc = 5.762198778 * pow(nu / V(x) / dv, 0.9) + 0.27 * ke / dv;
                        double c2 = 1.7639347e+06 * pow(ln(1 / wc), 16) + 1.549020019506048e+73 * pow(nu / V(x) / dv, 16);
                        double c3 = 1.463636502e+08 * pow(ln(1 / wc), 15) * nu;
                        double c4 = wc * pow(nu / V(x) / dv, 0.1) * V(x) * V(x) * dv;
                        double c5 = 2.478432031209677e+74 * pow(nu / dv, 16) / pow(V(x), 17);
                        y = 2 * (-8.24633720832e+11 * pow(nu / dv, 12) / pow(V(x), 13) - 1.5 * (c3 / c4 - c5) / pow(c2, 2.5)) / (3 * pow(c1 + 1 / pow(c2, 1.5), 0.9166666666666666));
                        return (2 * S(x) + y * v) * v * V(1);
                }
            }
            if (TYPE_ELEMENT == TType.Valve)
            {
                return 2 * S(0) * v * V(1);
            }
            if (TYPE_ELEMENT == TType.Pump)
            {
                // Derivative with respect to mass flow. Each term of the curve's derivative
                // carries the factor 3600 / ro that comes from x / ro * 3600.
                if (Units == TUnits.Pressure)
                {
                    x = x / ro * 3600;
                    return Pump[m].a1 / ro * 3600 + 2 * Pump[m].a2 * abs(x) / ro *3600 + 3 * Pump[m].a3 * x * abs(x) / ro * 3600;
                }
                else
                    return Pump[m].a1 + 2 * Pump[m].a2 * abs(x) + 3 * Pump[m].a3 * x * abs(x);
            }
            if (TYPE_ELEMENT == TType.Comp)
                return 2 * S(0) * abs(x);

            // Above the cap u the flow is fixed, so the slope is 0, unless isEnabledAV is false.
            if (TYPE_ELEMENT == TType.AVQ)
                if (abs(x) < AV[m].u || !isEnabledAV) return 2 * S(0) * abs(x);
                else return 0;

            if (TYPE_ELEMENT == TType.AVUser)
                if (abs(x) < AVUser[m].u) return 2 * S(0) * abs(x);
                else return 0;

            if (TYPE_ELEMENT == TType.AVD || TYPE_ELEMENT == TType.AVS) return 2 * S(0) * abs(x);

            return y;
        }
        #endregion

        #region Протоколы
        /// <summary>
        /// Protocol writer, opened on the first write.
        /// </summary>
        private System.IO.StreamWriter file;

        /// <summary>
        /// When true, X writes its iteration history through WriteLine.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(true)]
        public bool Protocol;
        [System.Runtime.InteropServices.ComVisible(true)]
        public string ProtocolPath;
        [System.Runtime.InteropServices.ComVisible(true)]
        public string ProtocolName;

        /// <summary>
        /// Opens the file once. An empty ProtocolPath is replaced with the folder of the executing
        /// assembly, and an existing file is overwritten, not appended to.
        /// </summary>
        private void AddProtocol()
        {
            if (file == null)
            {
                if (ProtocolPath == "") ProtocolPath = new System.IO.FileInfo(System.Reflection.Assembly.GetExecutingAssembly().Location).DirectoryName;
                file = new System.IO.StreamWriter(System.IO.Path.Combine(ProtocolPath, ProtocolName), false);
            }
        }

        /// <summary>
        /// Each write is flushed at once, so the file holds everything written so far even while
        /// the writer stays open.
        /// </summary>
        private void WriteLine(string src)
        {
            if (!Protocol) return;

            AddProtocol();
            file.WriteLine(src);
            file.Flush();
        }

        private void WriteLine()
        {
            if (!Protocol) return;

            AddProtocol();
            file.WriteLine("");
            file.Flush();
        }

        private void Write(string src)
        {
            if (!Protocol) return;

            AddProtocol();
            file.Write(src);
            file.Flush();
        }

        /// <summary>
        /// Closes the writer only when Protocol is on.
        /// </summary>
        private void StopProtocol()
        {
            if (Protocol) file.Close();
        }

        /// <summary>
        /// Rounds to three decimals and forces a dot separator: 1.23456 becomes "1.235" even where
        /// the culture would write "1,235".
        /// </summary>
        private string R(double d)
        {
            return Math.Round(d, 3).ToString().Replace(",", ".");
        }


        #endregion

        /// <summary>
        /// Node objects for P, Q and Qp. Node selects the one in use and starts at -1.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(true)]
        public System.Collections.Generic.List<object> Nodes;

        [System.Runtime.InteropServices.ComVisible(true)]
        public int Node;

        /// <summary>
        /// Well node: Pmin minus log10(R / r) * Q / (0.11375 K M), which falls linearly as Q grows.
        /// Other node types give 0.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(true)]
        public double P(double Q)
        {
            if (Nodes[Node] is TNodeModelWell)
            {
                TNodeModelWell e = Nodes[Node] as TNodeModelWell;
                return e.Pmin - Math.Log10(e.R / e.r) * Q / (0.11375 * e.K * e.M);
            }
            else return 0;
        }

        /// <summary>
        /// Node demand at pressure P, 0 at or below Pmin. Quad: Qt sqrt((P - Pmin) / (Pt - Pmin));
        /// Qt = 10, Pmin = 0, Pt = 20 and P = 5 give 5. Building follows the same curve up to Pt;
        /// above it Qt grows by 0.5 percent of Qt per unit over Pt, so P = 40 gives 11. Outlet: K
        /// sqrt(P - Pmin).
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(true)]
        public double Q(double P)
        {
            if (P <= (Nodes[Node] as TNodeModelBase).Pmin)
                return 0;
            if (Nodes[Node] is TNodeModelQuad)
            {
                TNodeModelQuad e = Nodes[Node] as TNodeModelQuad;
                return e.Qt * Math.Pow(Math.Abs((P - e.Pmin) / (e.Pt - e.Pmin)), 0.5);
            }
            if (Nodes[Node] is TNodeModelBuilding)
            {
                TNodeModelBuilding e = Nodes[Node] as TNodeModelBuilding;
                if (e.Pt < P) return 0.005 * e.Qt * (Math.Abs(P) - e.Pt) + e.Qt;
                if (P <= e.Pt) return e.Qt * Math.Pow(Math.Abs((P - e.Pmin) / (e.Pt - e.Pmin)), 0.5);
            }
            if (Nodes[Node] is TNodeModelOutlet)
            {
                TNodeModelOutlet e = Nodes[Node] as TNodeModelOutlet;
                return e.K * Math.Sqrt(Math.Abs(P - e.Pmin));
            }
            else return 0;
        }

        /// <summary>
        /// dQ/dP for the same node models, 0 at or below Pmin. For the Quad example at P = 5 it
        /// gives 10 / (2 * 0.5 * 20) = 0.5. Above Pt a building's slope is the constant 0.005 Qt.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(true)]
        public double Qp(double P)
        {
            if (P > (Nodes[Node] as TNodeModelBase).Pmin)
            {
                if (Nodes[Node] is TNodeModelQuad)
                {
                    TNodeModelQuad e = Nodes[Node] as TNodeModelQuad;
                    return e.Qt / (2 * Math.Pow(Math.Abs((P - e.Pmin) / (e.Pt - e.Pmin)), 0.5) * (e.Pt - e.Pmin));
                }
                if (Nodes[Node] is TNodeModelBuilding)
                {
                    TNodeModelBuilding e = Nodes[Node] as TNodeModelBuilding;
                    if (e.Pt < P) return 0.005 * e.Qt;
                    if (P <= e.Pt) return e.Qt / (2 * Math.Pow(Math.Abs((P - e.Pmin) / (e.Pt - e.Pmin)), 0.5) * (e.Pt - e.Pmin));
                }
                if (Nodes[Node] is TNodeModelOutlet)
                {
                    TNodeModelOutlet e = Nodes[Node] as TNodeModelOutlet;
                    return e.K / (2 * Math.Sqrt(Math.Abs(P - e.Pmin)));
                }
            }
            return 0;
        }

        #region Изменение напора на участке

        #region Первая производная по X
        /// <summary>
        /// Первая производная по x матриц. уравнения на участке
        /// </summary>
        /// <param name="x">Расход</param>
        /// <param name="pn">Давление в начале</param>
        /// <returns></returns>
        private double dudx(double x, double pn)
        {
            // dudx: derivative of the branch equation with respect to x. It is -f for pipes,
            // links, valves and pumps, follows the compressor forms for compressors, and is 0 for
            // other types.
            double e = 0;

            // открытый и закрытый трубопроводы, а также акведук, гаситель и редуцир. клапан
            if (TYPE_ELEMENT == TType.Pipe || TYPE_ELEMENT == TType.LinkSimple || TYPE_ELEMENT == TType.Valve || TYPE_ELEMENT == TType.Pump)
            {
                e = -f(x); // наложение сил
            }

            // Pk = 0 //////////////////////////////////////////////////////////////////////////////////////////
            if (TYPE_ELEMENT == TType.Comp)
            {
                double a2 = Comp[m].a2;
                double a1 = Comp[m].a1;
                if (formulaComp == TFormula.SimpleComp) e = -2 * a2 * abs(x);

                if (formulaComp == TFormula.ModernComp) e = -2 * a2 * abs(x - a1 * pn / (2 * a2));
            }
            // Pk = 0 //////////////////////////////////////////////////////////////////////////////////////////

            return e;
        }
        #endregion

        #region Первая производная по Pн
        /// <summary>
        /// Derivative with respect to pn: 1 for the plain difference and 2|pn| for the squared
        /// form. Compressors weight it by a0, and the modern form adds a flow term.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(true)]
        public double dudpn(double x, double pn, double pk)
        {
            double e = 0;

            // открытый и закрытый трубопроводы, а также акведук, гаситель и редуцир. клапан
            if (TYPE_ELEMENT == TType.Pipe || TYPE_ELEMENT == TType.LinkSimple || TYPE_ELEMENT == TType.Valve || TYPE_ELEMENT == TType.Pump)
                if (formula == TFormula.GasHigh || formula == TFormula.P2_SXX)
                    e = 2 * abs(pn);
                else
                    e = 1;

            // Pk = 0 //////////////////////////////////////////////////////////////////////////////////////////
            if (TYPE_ELEMENT == TType.Comp)
            {
                double a2 = Comp[m].a2;
                double a1 = Comp[m].a1;
                double a0 = Comp[m].a0;
                if (formulaComp == TFormula.SimpleComp) e = 2 * a0 * abs(pn);

                if (formulaComp == TFormula.ModernComp) e = 2 * abs(pn) * (a0 + pow(a1, 2) / (4 * a2)) - a2 * abs(x - a1 * pn / (2 * a2));
            }
            // Pk = 0 //////////////////////////////////////////////////////////////////////////////////////////

            return e;
        }
        #endregion

        #region Первая производная по Pк
        /// <summary>
        /// Derivative with respect to pk, with the opposite sign to dudpn: -1, or -2|pk| for the
        /// squared and compressor forms.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(true)]
        public double dudpk(double x, double pn, double pk)
        {
            double e = 0;

            // открытый и закрытый трубопроводы, а также акведук, гаситель и редуцир. клапан
            if (TYPE_ELEMENT == TType.Pipe || TYPE_ELEMENT == TType.LinkSimple || TYPE_ELEMENT == TType.Valve || TYPE_ELEMENT == TType.Pump)
                if (formula == TFormula.GasHigh || formula == TFormula.P2_SXX)
                    e = -2 * abs(pk); // наложение сил
                else
                    e = -1; // наложение сил


            // Pk = 0 //////////////////////////////////////////////////////////////////////////////////////////
            if (TYPE_ELEMENT == TType.Comp)
            {
                e = -2 * abs(pk);
            }
            // Pk = 0 //////////////////////////////////////////////////////////////////////////////////////////

            return e;
        }
        #endregion

        #region Производная по Pн
        /// <summary>
        /// Ratio of du/dpn to du/dx, 0 at zero flow. For a pipe with the plain difference it equals
        /// 1 / (-f(x)).
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(true)]
        public double fn(double x, double pn, double pk)
        {
            if (x == 0) return 0;
            return dudpn(x, pn, pk) / dudx(x, pn);
        }
        #endregion

        #region Производная по Pк
        /// <summary>
        /// Ratio of du/dpk to du/dx, 0 at zero flow. For a pipe with the plain difference it equals
        /// 1 / f(x).
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(true)]
        public double fk(double x, double pn, double pk)
        {
            if (x == 0) return 0;
            return dudpk(x, pn, pk) / dudx(x, pn);
        }
        #endregion

        #endregion

        #region Коэффициент гидравлического трения
        /// <summary>
        /// Friction coefficient of the selected pipe under the current formula, 0 for other types
        /// and, in most formulas, at zero flow. Shevelev and Shevelev2 choose an expression by
        /// cover, then by material code st and age. HazenWilliams returns its coefficient, from 90
        /// to 150, rather than a friction factor.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(true)]
        public double La(double x)
        {
            if (TYPE_ELEMENT != TType.Pipe) return 0;

            double d = Pipe[m].dv;
            byte st = Pipe[m].st;
            byte cover = Pipe[m].cover;
            bool old = Pipe[m].old;
            double v = V(x);

            switch (formula)
            {
                case TFormula.Shevelev:
                    if (x == 0) return 0;
                    if (cover == 1) return 0.01574 * Math.Pow((1 + 3.51 / v) / d, 0.19);
                    if (cover == 4) return 0.01385 * Math.Pow((1 + 3.51 / v) / d, 0.19);
                    if (cover == 2) return 0.01344 / Math.Pow(v * d, 0.226);
                    if (cover == 3) return 0.011 * Math.Pow((1 + 3.51 / v) / d, 0.19);
                    if (cover == 0)
                    {
                        if ((st == 1 || st == 11 || st == 12 || st == 14 || st == 15) && !old)
                            return 0.0159 * Math.Pow((1 + 0.684 / v) / d, 0.226);
                        if ((st == 2 || st == 13) && !old)
                            return 0.0144 * Math.Pow((1 + 2.36 / v) / d, 0.284);
                        if (st == 3 || st == 4 || st == 5)
                            return 0.011 * Math.Pow((1 + 3.51 / v) / d, 0.19);
                        if (st == 6 || st == 7 || st == 8 || st == 9 || st == 18 || st == 19 || st == 20 || st == 21 || st == 22)
                            return 0.01344 / Math.Pow(v * d, 0.226);
                        if (st == 10 || st == 17)
                            return 0.01574 * Math.Pow((1 + 3.51 / v) / d, 0.19);
                        if (st == 16)
                            return 0.01461 / Math.Pow(v * d, 0.226);
                        if ((st == 1 || st == 2 || st == 11 || st == 12 || st == 13 || st == 14 || st == 15) && old)
                        {
                            if (v >= 1.2) return 0.021 * Math.Pow(1 / d, 0.3);
                            return 0.0179 * Math.Pow((1 + 0.867 / v) / d, 0.3);
                        }
                    }
                    break;

                case TFormula.Shevelev2:
                    if (x == 0) return 0;
                    // Old pipes lose 1 mm of diameter, unless that would leave 1 mm or less.
                    if (old && d > 0.001) d -= 0.001;
                    x = Math.Abs(x) / ro;
                    if (cover == 1 || cover == 4) return 0.001688 * Math.Pow(x, -0.15) / Math.Pow(d, 4.89);
                    if (cover == 2 || cover == 3) return 0.00118 * Math.Pow(x, -0.15) / Math.Pow(d, 4.89);
                    if (cover == 0)
                    {
                        if ((st == 1 || st == 2 || st == 11 || st == 12 || st == 13 || st == 14 || st == 15) && !old)
                            return 0.00179 * Math.Pow(x, -0.1) / Math.Pow(d, 5.1);
                        if (st == 3 || st == 4 || st == 5)
                            return 0.00118 * Math.Pow(x, -0.15) / Math.Pow(d, 4.89);
                        if (st == 10 || st == 17)
                            return 0.001688 * Math.Pow(x, -0.15) / Math.Pow(d, 4.89);
                        if (st == 6 || st == 7 || st == 8 || st == 9 || st == 18 || st == 19 || st == 20 || st == 21)
                            return 0.001052 * Math.Pow(x, -0.226) / Math.Pow(d, 4.774);
                        if (st == 16)
                            return 0.001144 * Math.Pow(x, -0.226) / Math.Pow(d, 4.774);
                        // Fallback for cover 0 with a material code matched by no case above.
                        return 0.001735 / Math.Pow(d, 5.3);
                    }
                    break;

                case TFormula.KolbrukWhite:
                    return x == 0 ? 0 : pow(-2 * log(pow(6.81 / Re(x), 0.9) + 0.27 * ke / d), -2);

                case TFormula.Altshul:
                    return x == 0 ? 0 : 0.11 * pow(ke / d + 68 / Re(x), 0.25);

                case TFormula.Shifrinson:
                    return 0.11 * pow(ke / d, 0.25);

                case TFormula.HazenWilliams:
                    if (st == 20 || st == 21) return 150;
                    if (!old)
                    {
                        if (cover == 0)
                        {
                            if (st == 2 || st == 3 || st == 4 || st == 5 || st == 6 || st == 7 || st == 8 || st == 9 ||
                                st == 10 || st == 13 || st == 16 || st == 17 || st == 18 || st == 19)
                                return 140;
                            if (st == 1 || st == 11 || st == 12 || st == 14 || st == 15)
                                return 110;
                        }
                        else return 140;
                    }
                    else
                    {
                        if (cover == 1 || cover == 4) return 100;
                        if (cover == 2 || cover == 3) return 140;
                        if (cover == 0)
                        {
                            if (st == 3 || st == 4 || st == 5 || st == 6 || st == 7 || st == 8 || st == 9 ||
                                st == 16 || st == 18 || st == 19)
                                return 140;
                            if (st == 2 || st == 10 || st == 13 || st == 17)
                                return 100;
                            if (st == 1 || st == 11 || st == 12 || st == 14 || st == 15)
                                return 90;
                        }
                    }
                    break;

                case TFormula.PrandtlNikuradze:
                    // Does not depend on flow, only on the relative roughness.
                    return pow(1.14 + 2 * log(d / ke), -2);

                case TFormula.Blazius:
                    return x == 0 ? 0 : 0.3164 / pow(Re(x), 0.25);

                case TFormula.Churchill:
                    // Churchill's form, which joins the laminar and turbulent terms through powers
                    // 12 and 16.
                    double a = pow(2.457 * ln(1 / (pow(7 / Re(x), 0.9) + 0.27 * ke / d)), 16);
                    double b = pow(37530 / Re(x), 16);
                    return 8 * pow(pow(8 / Re(x), 12) + 1 / pow(a + b, 1.5), 0.08333333333333333);
            }

            return 0;
        }

        /// <summary>
        /// Absolute roughness in metres: the pipe's own k if positive, otherwise a table in
        /// millimetres divided by 1000. A material match overrides the cover value; for example, a
        /// new pipe with st = 16 gives 0.0015 mm, or 1.5e-6 m. Unmatched combinations give 0.
        /// </summary>
        private double ke
        {
            get
            {
                if (Pipe[m].k > 0) return Pipe[m].k;

                byte st = Pipe[m].st;
                byte cover = Pipe[m].cover;
                bool old = Pipe[m].old;
                double k = 0;

                if (cover == 1 || cover == 4) k = old ? 0.22 : 0.05;
                if (cover == 2) k = old ? 0.2 : 0.01;
                if (cover == 3) k = old ? 0.22 : 0.05;

                if (old)
                {
                    if (st == 1 || st == 14 || st == 15) k = 0.15;
                    if (st == 11 || st == 12) k = 1.5;
                    if (st == 2 || st == 13) k = 1.5;
                    if (st == 3 || st == 4 || st == 5) k = 0.6;
                    if (st == 18 || st == 19) k = 0.02;
                    if (st == 6 || st == 7 || st == 8 || st == 9) k = 0.02;
                    if (st == 10 || st == 17) k = 0.8;
                    if (st == 16) k = 0.01;
                    if (st == 20 || st == 22) k = 0.007;
                    if (st == 21) k = 0.02;
                }
                else
                {
                    if (st == 1 || st == 14 || st == 15 || st == 22) k = 0.1;
                    if (st == 11 || st == 12) k = 0.02;
                    if (st == 2 || st == 13) k = 1;
                    if (st == 3 || st == 4 || st == 5) k = 0.1;
                    if (st == 18 || st == 19) k = 0.01;
                    if (st == 6 || st == 7 || st == 8 || st == 9) k = 0.01;
                    if (st == 10 || st == 17) k = 0.3;
                    if (st == 16) k = 0.0015;
                    if (st == 20 || st == 22) k = 0.007;
                    if (st == 21) k = 0.02;
                }

                return k / 1000;
            }
        }
        #endregion

        #region Способы прокладки

        /// <summary>
        /// Box installation data: the conductivities laSkinA and laSkinB, thickness th in metres,
        /// box width w and height h from BoxSize or TunnelSize, the H that enters the soil
        /// resistance, the soil conductivity and temperature, and the isolCondition factor.
        /// </summary>
        private class TPipeBox
        {
            [System.Runtime.InteropServices.ComVisible(true)] public double laSkinA;
            [System.Runtime.InteropServices.ComVisible(true)] public double laSkinB;
            [System.Runtime.InteropServices.ComVisible(true)] public double th;
            [System.Runtime.InteropServices.ComVisible(true)] public double w;
            [System.Runtime.InteropServices.ComVisible(true)] public double h;
            [System.Runtime.InteropServices.ComVisible(true)] public double H;
            [System.Runtime.InteropServices.ComVisible(true)] public double laSoil;
            [System.Runtime.InteropServices.ComVisible(true)] public double tSoil;
            [System.Runtime.InteropServices.ComVisible(true)] public double isolCondition;
        }

        /// <summary>
        /// Adds nothing to TPipeBox; Tk reads it through that base type.
        /// </summary>
        private class TPipeTunnel : TPipeBox
        {
        }

        /// <summary>
        /// Outbox data. axleSpacing is derived from the pipe diameter in AddOutbox, and there are
        /// no box dimensions.
        /// </summary>
        private class TPipeOutbox
        {
            [System.Runtime.InteropServices.ComVisible(true)] public double laSkinA;
            [System.Runtime.InteropServices.ComVisible(true)] public double laSkinB;
            [System.Runtime.InteropServices.ComVisible(true)] public double th;
            [System.Runtime.InteropServices.ComVisible(true)] public double H;
            [System.Runtime.InteropServices.ComVisible(true)] public double tSoil;
            [System.Runtime.InteropServices.ComVisible(true)] public double laSoil;
            [System.Runtime.InteropServices.ComVisible(true)] public double axleSpacing;
            [System.Runtime.InteropServices.ComVisible(true)] public double isolCondition;
        }

        /// <summary>
        /// Surface data with the air temperature tAir in place of soil values.
        /// </summary>
        private class TPipeSurface
        {
            [System.Runtime.InteropServices.ComVisible(true)] public double laSkinA;
            [System.Runtime.InteropServices.ComVisible(true)] public double laSkinB;
            [System.Runtime.InteropServices.ComVisible(true)] public double th;
            [System.Runtime.InteropServices.ComVisible(true)] public double tAir;
            [System.Runtime.InteropServices.ComVisible(true)] public double isolCondition;
        }

        /// <summary>
        /// Fixed loss per unit length, used by Tk without any installation geometry.
        /// </summary>
        private class TUnitLoss
        {
            [System.Runtime.InteropServices.ComVisible(true)] public double q;
        }

        #endregion
    }

}
