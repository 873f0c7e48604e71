/*
 * Internal holder for an appinfo string with HasError and its message.
 */
using System;

namespace SELRIVIA.Models
{
    class cEntityAppInfo
    {
        public string appinfo { get; set; }
        public string HasErrorMessage { get; set; }
        public Boolean HasError { get; set; }
    }
}
