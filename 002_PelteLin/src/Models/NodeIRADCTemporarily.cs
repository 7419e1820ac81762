using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using PelteLin.Common;

namespace PelteLin.Models
{
    /// <summary>
    /// 적외선 학습 중 읽은 전류값
    /// </summary>
    public class NodeIRADCTemporarily
    {
        public int adc_value { get; set; }
    }
}
