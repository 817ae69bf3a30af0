/*
 * Plain holder for one paged JSON list reply: the rows, the paging counters and an error code and
 * message, with computed flags telling whether rows or an error came back.
 */
using System.Collections.Generic;

namespace Multiplayer.Converters.HTTPJSON.Data {

    public class BaseJson {
        
        public List<object> rows;
        
        public int page;
        public int rows_per_page;
        public int count;
        public int error_code;
        public string error_message;
        
        public BaseJson() { }

        public bool valid {
            get { return hasData || hasError; }
        }
        
        public bool hasError {
            // Any value other than the empty string counts as an error, null included.
            get { return error_message != string.Empty; }
        }
        
        public bool hasData {
            get { return rows != null; }
        }
        
    }

}
