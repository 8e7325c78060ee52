/*
 * Builds the info screen text on start. The label's current text and a "version" parameter set to
 * the application version go to the language lookup, then localized font credits, a license note
 * and any plugin disclaimers follow, each block separated by a blank line.
 */
using UnityEngine;
using System.Collections.Generic;

public class InfoText : MonoBehaviour {

	// Use this for initialization
	void Start () {
        UILabel lbl = GetComponent<UILabel>();
        lbl.text = galrerel.Language.GetStringWithParams(new string[] {lbl.text, "version", galrerel.Platform.Instance.GetApplictionVersion() }) + "\n\n"
            + galrerel.Language.Get("T_INFO_FONT_SLACKEY") + "\n\n"
            + galrerel.Language.Get("T_INFO_FONT_LUCKIEST_GUY") + "\n\n"
            + galrerel.Language.Get("T_INFO_FONT_BOWLBY") + "\n\n"
            + galrerel.Language.Get("T_INFO_FONT_RUSLAN") + "\n\n"
            + galrerel.Language.Get("T_INFO_FONT_IMPERIAL_ONE") + "\n\n"
            + galrerel.Language.Get("T_INFO_FONT_PASSION_ONE") + "\n\n"
            + galrerel.Language.Get("T_INFO_FONT_GARUDA") + "\n\n"
            + galrerel.Language.Get("T_INFO_SIL_LICENSE") + "\n\n"
            + GetPluginDisclaimer();
	}

    private string GetPluginDisclaimer() {
        string ret = string.Empty;
        // Keeps each non-empty disclaimer key once, in plugin order; plugins with keys A, A,
        // empty, B yield A then B.
        List<string> disclaimerKeys = new List<string>();
        foreach (var plugin in galrerel.PluginRegistry.GetRegisteredPlugins()) {
            string disclaimer = plugin.DisclaimerMacro;
            if (!string.IsNullOrEmpty(disclaimer) && !disclaimerKeys.Contains(disclaimer))
                disclaimerKeys.Add(disclaimer);
        }

        // The first flag puts separators only between disclaimers, so with no keys the result
        // stays empty.
        bool first = true;
        foreach (var part in disclaimerKeys) {
            if (!first)
                ret += "\n\n";
            ret += galrerel.Language.Get(part);
            first = false;
        }

        return ret;
    }
	
}
