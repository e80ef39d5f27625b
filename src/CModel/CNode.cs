/*
 * Node parameters form an inheritance chain: every model has Pmin, the building model adds Qt and
 * Pt, the quad model reuses those fields unchanged, and the outlet and well models each add their
 * own K.
 */
namespace CModel
{
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public class TNodeModelBase
    {
        public double Pmin;
    }
    
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public class TNodeModelBuilding : TNodeModelBase
    {
        public double Qt;
        public double Pt;
    }
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public class TNodeModelQuad : TNodeModelBuilding 
    { 
    
    }
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public class TNodeModelOutlet : TNodeModelBase 
    { 
        public double K;
    }
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public class TNodeModelWell : TNodeModelBase 
    {
        public double K;
        public double M;
        public double R;
        public double r;
    
    }
}
