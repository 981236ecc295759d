// Stand-in for the I2 Localization plugin (I2.Loc): terms read from Resources/I2Languages.csv, a Key
// column and one column per language code; a term with no translation shows as the term itself.
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

namespace I2.Loc
{
    public static class LocalizationManager
    {
        private static Dictionary<string, string> terms;

        /// <summary>
        /// This is a plain field. Once the first translation builds the cached table, setting it
        /// changes no text. In the plugin, setting the code switches the language and relocalizes
        /// what is shown.
        /// </summary>
        public static string CurrentLanguageCode = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;

        public static string GetTranslation(string Term)
        {
            if (terms == null)
            {
                terms = new Dictionary<string, string>();
                string[] lines = Resources.Load<TextAsset>("I2Languages").text.Replace("\r", "").Split('\n');
                string[] codes = lines[0].Split(',');
                int column = System.Array.IndexOf(codes, CurrentLanguageCode);
                for (int i = 1; i < lines.Length; i++)
                {
                    string[] cells = lines[i].Split(',');
                    if (cells.Length == codes.Length)
                    {
                        terms[cells[0]] = cells[column > 0 ? column : 1];
                    }
                }
            }
            return terms.TryGetValue(Term, out string translation) ? translation : Term;
        }

        public static string GetTermTranslation(string Term)
        {
            return GetTranslation(Term);
        }
    }

    /// <summary>
    /// Shows its term's translation in the object's Text, with {[Name]} filled by the object's
    /// parameter managers.
    /// </summary>
    public class Localize : MonoBehaviour
    {
        [SerializeField] private string mTerm;

        private void OnEnable()
        {
            OnLocalize();
        }

        public void SetTerm(string primary)
        {
            mTerm = primary;
            OnLocalize();
        }

        public void OnLocalize()
        {
            Text text = GetComponent<Text>();
            if (string.IsNullOrEmpty(mTerm) || text == null)
            {
                return;
            }
            string translation = LocalizationManager.GetTranslation(mTerm);
            foreach (ILocalizationParamsManager manager in GetComponents<ILocalizationParamsManager>())
            {
                int start;
                while ((start = translation.IndexOf("{[")) >= 0 && translation.IndexOf("]}", start) > start)
                {
                    int end = translation.IndexOf("]}", start);
                    translation = translation.Substring(0, start) + manager.GetParameterValue(translation.Substring(start + 2, end - start - 2)) + translation.Substring(end + 2);
                }
            }
            text.text = translation;
        }
    }

    public class LocalizationParamsManager : MonoBehaviour, ILocalizationParamsManager
    {
        private Dictionary<string, string> parameters = new Dictionary<string, string>();

        public string GetParameterValue(string Param)
        {
            return parameters.TryGetValue(Param, out string value) ? value : null;
        }

        public void SetParameterValue(string ParamName, string ParamValue, bool localize = true)
        {
            parameters[ParamName] = ParamValue;
            if (localize && GetComponent<Localize>() != null)
            {
                GetComponent<Localize>().OnLocalize();
            }
        }
    }
}
