/*
 * Checks that text components translate their keys and take per-language styling from the language
 * set on the host. Also checks that the info label is built from the version, the fonts, the
 * licence and plugin disclaimers.
 */
using galrerel;
using UnityEngine;
using Xunit;

public class TextTests : SceneTest
{
	[Fact]
	public void LabelsTranslateWithTheLanguagesStyle ()
	{
		UILabel label = Make ("Play").AddComponent<UILabel> ();
		label.text = "T_MENU_PLAY";
		label.effectStyle = UILabel.Effect.Outline;
		label.fontSize = 30;
		label.gameObject.AddComponent<LocalizedLabel> ();
		// Under the default language the key becomes Play and the set font size is kept. An
		// unknown key comes back unchanged.
		Host.Step ();
		Assert.Equal ("Play", label.text);
		Assert.Equal (30, label.fontSize);
		Assert.Equal ("T_NOT_THERE", Language.Get ("T_NOT_THERE"));

		Host.SetLanguage (SystemLanguage.Japanese);
		label.text = "T_MENU_PLAY";
		// Init is run again by hand because the label has already started. Japanese changes the
		// effect and size, and a TextMesh sign gets size 20.
		label.GetComponent<LocalizedLabel> ().Init ();
		Assert.Equal ("Play", label.text);
		Assert.Equal (UILabel.Effect.OutlineShadow, label.effectStyle);
		Assert.Equal (50, label.fontSize);
		GameObject sign = Make ("Sign");
		TextMesh mesh = sign.AddComponent<TextMesh> ();
		mesh.text = "T_MENU_PLAY";
		Host.Set (sign.AddComponent<LocalizedLabel> (), "isTextMesh", true);
		Host.Step ();
		Assert.Equal ("Play", mesh.text);
		Assert.Equal (20, mesh.fontSize);

		Host.SetLanguage (SystemLanguage.Thai);
		label.GetComponent<LocalizedLabel> ().Init ();
		// Thai sets the line spacing to -34 unless skipYspacing is set.
		Assert.Equal (-34, label.spacingY);
		UILabel skipped = Make ("Skipped").AddComponent<UILabel> ();
		Host.Set (skipped.gameObject.AddComponent<LocalizedLabel> (), "skipYspacing", true);
		Host.Step ();
		Assert.Equal (0, skipped.spacingY);
	}

	[Fact]
	public void InfoTextListsVersionFontsLicenceAndDisclaimersOnce ()
	{
		PluginRegistry.RegisterPlugin (new PluginDescriptor ("One", "1", "T_DISCLAIMER_A"));
		PluginRegistry.RegisterPlugin (new PluginDescriptor ("Two", "1", "T_DISCLAIMER_A"));
		PluginRegistry.RegisterPlugin (new PluginDescriptor ("Three", "1", "T_DISCLAIMER_B"));
		UILabel label = Make ("Info").AddComponent<UILabel> ();
		label.text = "T_INFO_VERSION";
		label.gameObject.AddComponent<InfoText> ();
		Host.Step ();
		// Sections are split on blank lines. Two plugins share disclaimer A, yet it appears once,
		// and sections 2 to 7 aren't checked.
		string[] parts = label.text.Split ("\n\n");
		Assert.Equal ("Version 1.0.0", parts [0]);
		Assert.Equal ("Font: Slackey", parts [1]);
		Assert.Equal ("Fonts licensed under the SIL Open Font License 1.1", parts [8]);
		Assert.Equal (new[] { "T_DISCLAIMER_A", "T_DISCLAIMER_B" }, parts [9..]);
	}
}
