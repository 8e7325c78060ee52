/*
 * Swaps the text of a UILabel, or of a TextMesh when isTextMesh is set, for its localized string,
 * using the existing text as the key.
 */
using UnityEngine;
using System.Collections;using System.Collections.Generic;
using galrerel;

public class LocalizedLabel : MonoBehaviour {

	[SerializeField] private bool isTextMesh;
    [SerializeField] private bool skipYspacing;

	void Start () {
        Init();
	}
	
	public void Init () {
        bool isAsianLanguage = Utilities.isAsianLanguage();

		if (!isTextMesh) {
			UILabel label = GetComponent<UILabel>();
			label.text = galrerel.Language.Get(label.text);
			// For Asian languages plain outlines become outline with shadow and the font grows by
			// 20.
			if (isAsianLanguage) {
				if (label.effectStyle == UILabel.Effect.Outline || label.effectStyle == UILabel.Effect.OutlineFat)
					label.effectStyle = UILabel.Effect.OutlineShadow;
				label.fontSize += 20;
			}

			// Thai text gets tighter line spacing unless skipYspacing is set.
			if (Utilities.isThaiLanguage() && !skipYspacing)
				label.spacingY = -34;
		} else {
			TextMesh tm = GetComponent<TextMesh>();
			tm.text = galrerel.Language.Get(tm.text);
			if (isAsianLanguage) {
				tm.fontSize += 20;
			}
		}
	}
}
