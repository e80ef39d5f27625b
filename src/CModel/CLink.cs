/*
 * Defines the stored parameters of network links and the codes that select among them. TType gives
 * each link kind an int code from 0 to 12, and separate classes hold the data of each kind, with
 * TAVUser extending TAV and TComp reusing TPump. TFormula holds byte codes for calculation
 * methods, and TInstallType lists the placement options kept in TPipe. Apart from THeater.Count
 * and the constructors the classes only hold public fields, and every type is marked COM-visible
 * so COM clients can read and set them.
 */
using System.Collections.Generic;

namespace CModel
{
    /// <summary>
    /// These are int constants, not an enum, so a stored code is an ordinary int and nothing limits
    /// it to 0–12.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public class TType
    {
        public const int LinkUnknown = 0;
        public const int Pipe = 1;
        public const int Valve = 2;
        public const int Pump = 3;
        public const int Comp = 4;
        public const int LinkSimple = 5;
        public const int Orifice = 6;
        public const int Heater = 7;
        public const int AVQ = 8;
        public const int AVD = 9;
        public const int PipeL = 10;
        public const int AVUser = 11;
        public const int AVS = 12;
    }

    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public class TPipe
    {
        public byte st;
        public byte cover;
        public double dv;
        public double L;
        public double kms;
        public double ds;
        public double dn; // расчетный диаметр трубопровода
        public double qh; // расход теплоносителя в трубопроводе
        public double mse;
        public double k; // эквивалентная шероховатость теплопровода, [мм]
        public bool old;// дополнительный флаг для чтения динамического участка
        /// <summary>
        /// InstallType is a typed enum value while install is an untyped object, so readers of
        /// install must cast it themselves.
        /// </summary>
        public TInstallType InstallType;
        public object install;
    }

    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public class TLinkSimple
    {
        /// <summary>
        /// Sets s and H to 0, the same values the fields would hold by default.
        /// </summary>
        public TLinkSimple()
        {
            this.s = 0;
            this.H = 0;
        }
        public double s;
        public double H;
    }

    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public class TValve
    {
        public double Dv;
        public double dzeta;
    }

     [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public class TAV
    {
        public double u;
        public double s;
        public double smin;
    }
    /// <summary>
    /// Inherits the three TAV fields and adds six of its own.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public class TAVUser : TAV
    {
        public double Qo;
        public double Qv;
        public double Qg;
        public double Qt;
        public double T_inside;
        public double T_outside;
    }

    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public class TOrifice
    {
        public double Dv;
    }

    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public class TPump
    {
        public double a0;
        public double a1;
        public double a2;
        public double a3;
    }
    /// <summary>
    /// Adds no members, so a TComp holds exactly the four TPump fields and can be passed wherever a
    /// TPump is expected.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public class TComp : TPump
    { 
    
    }

    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public class TLinkUnknown
    {
       public object o;
    }

    /// <summary>
    /// The constructor creates all four lists empty, so none is null after construction.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public class THeater {
        public List<double> dt;
        public List<double> dn;
        public List<double> th;
        public List<int> n;

        /// <summary>
        /// Count is taken from n alone, so code that indexes dt, dn or th up to Count relies on
        /// them being as long as n.
        /// </summary>
        public int Count { get { return this.n.Count; } }

        public THeater() {
            this.dt = new List<double>();
            this.dn = new List<double>();
            this.th = new List<double>();
            this.n = new List<int>();
        }
        
    }

    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public static class TFormula {

        public const byte Shevelev = 1;// 1 – формула Шевелева при Re < Reкв = 5 ∙)* 10 4 ;
        public const byte Shevelev2 = 2;//2 – формула Шевелева при 1,2 > λС[Re];//
        public const byte KolbrukWhite = 3;/* 3 – формула Кольбрука при λС[Re] < 0,0275; 4 – формула Альтшуля при λС[Re] > 0,0275*/
        public const byte Altshul = 4;/* 3 – формула Кольбрука при λС[Re] < 0,0275; 4 – формула Альтшуля при λС[Re] > 0,0275*/
        public const byte Shifrinson = 5; /*5 – формула Шифринсона при определении коэффициента гидравлического сопротивления k */
        public const byte GasLow = 6;//6 – определение коэффициента гидравлического сопротивления kc для газопроводов низкого давления; 
        public const byte GasHigh = 7;// 7 – определение коэффициента гидравлического сопротивления kc для газопроводов высокого давления.
        public const byte PrandtlNikuradze = 8;//формула Никурадзе
        public const byte HazenWilliams = 9;//формула Хезена-Вильямса
        public const byte Blazius = 10;//формула Блазиуса
        public const byte P2_SXX = 11;
        public const byte SXX = 12;
        public const byte Churchill=13;

        /// <summary>
        /// These selector groups restart at 0, so SimpleComp and NormativeHeat share the value 0
        /// and ModernComp and ByStateHeat share 1; the group a value belongs to must be known from
        /// where it is used.
        /// </summary>
        public const byte SimpleComp=0; //метод
        public const byte ModernComp=1;

        public const byte NormativeHeat=0; //метод
        public const byte ByStateHeat=1;
        public const byte ShuhovMethod = 2; //Д.  № 2206003; опубликовано 20.08.2007



    }

    /// <summary>
    /// Members take implicit values from box = 0 to unitloss = 4, so reordering them changes the
    /// numbers they stand for.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public enum TInstallType { box, tunnel, outbox, surface, unitloss}
  
}
