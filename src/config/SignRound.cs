/*
 * Builds a record linking an Id to a NextRound id, both read from the main LitJson data; _initI18n
 * is empty.
 */
using LitJson;

namespace config{
    public sealed class SignRound : BaseConfig{
        public SignRound() {
            _init(null);
            _initI18n(null);
        }

        public SignRound(JsonData jsonData){
            _init(jsonData);
        }
    
        public SignRound(JsonData jsonData, JsonData jsonDataI18n){
            _init(jsonData);
            _initI18n(jsonDataI18n);
        }

        public string Id {get; private set;}

        public string NextRound {get; private set;}


        private void _init(JsonData jsonData) {
            Id = ConvertUtils.GetDictStringNotNull("id", jsonData);
            // Read with GetDictString, not the NotNull variant used for Id; this class does not
            // follow the link to another round.
            NextRound = ConvertUtils.GetDictString("nextRound", jsonData);
        }
    
        private void _initI18n(JsonData jsonDataI18n){
        }
    }
}
