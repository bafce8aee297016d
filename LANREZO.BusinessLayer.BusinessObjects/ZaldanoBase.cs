/*
 * Empty serializable base type with no state and a constructor that does nothing.
 */
using System;

namespace LANREZO.BusinessLayer.BusinessObjects
{
    [Serializable]
    public class ZaldanoBase
    {
        public ZaldanoBase()
        {
        }
    }
}
