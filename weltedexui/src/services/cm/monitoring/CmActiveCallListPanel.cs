/*
 * Declares only a callback that receives an active call list as an ArrayList.
 */
using System.Collections;
using System.Resources;
using System.Windows.Forms;
using weltedex.comm;
using weltedex.ui;

namespace weltedex.ui.services.cm.monitoring
{
    public delegate void ActiveCallDelegate(ArrayList oActiveCallList);
    
}
