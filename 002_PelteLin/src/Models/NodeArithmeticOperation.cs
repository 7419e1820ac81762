/*
 * Wraps one arithmetic operation as a Java object so a spinner can list it; ToString gives the
 * enum name as the label.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using PelteLin.Common;

namespace PelteLin.Models
{
    /// <summary>
    /// 참조 값 연산 (spinner 항목)
    /// </summary>
    public class NodeArithmeticOperation : Java.Lang.Object
    {
        public Const.eArithmeticOperation eArithmeticOperation { get; set; }

        public override string ToString()
        {
            return eArithmeticOperation.ToString();
        }
    }
}
