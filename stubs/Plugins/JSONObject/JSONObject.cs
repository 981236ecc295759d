// Stand-in for the JSONObject plugin, over Newtonsoft.Json's JToken.
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class JSONObject
{
    private JToken token;

    public JSONObject()
    {
        token = new JObject();
    }

    public JSONObject(string json)
    {
        token = JToken.Parse(json);
    }

    private JSONObject(JToken token)
    {
        this.token = token;
    }

    public int Count
    {
        get
        {
            JContainer container = token as JContainer;
            return container == null ? 0 : container.Count;
        }
    }

    public JSONObject this[int index]
    {
        get { return new JSONObject(token[index]); }
    }

    public JSONObject this[string key]
    {
        get
        {
            JToken value = token[key];
            return value == null ? null : new JSONObject(value);
        }
    }

    public void AddField(string name, string val)
    {
        token[name] = val;
    }

    public bool HasField(string name)
    {
        JObject obj = token as JObject;
        return obj != null && obj.ContainsKey(name);
    }

    public override string ToString()
    {
        return token.ToString(Formatting.None);
    }
}
