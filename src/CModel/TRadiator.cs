/*
 * Declares a COM-visible class that holds five public double fields with preset defaults.
 */
using System.Runtime.InteropServices;

namespace CModel {
    [ComVisible(true)]
    public class TRadiator {
        public double T1 = 90;
        public double T2 = 70;
        public double Tv = 20;
        public double tv = 25;
        public double Q = 0.255;
    }
}
