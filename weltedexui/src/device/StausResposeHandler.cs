/*
 * Declares a callback receiving a non-generic Hashtable, so entries arrive as object.
 */
using System.Collections;

namespace weltedex.ui.device
{
    public delegate void StatusResposeHandler(Hashtable oSttsHash); 
}
