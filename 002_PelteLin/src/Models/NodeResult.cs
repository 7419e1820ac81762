using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using PelteLin.Common;

namespace PelteLin.Models
{
    /// <summary>
    /// 서버 조회 결과 표
    /// </summary>
    public class NodeResult
    {
        public System.Data.DataTable dataTable { get; set; }
    }
}
