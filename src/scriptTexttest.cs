/*
 * On start, sets bubbleText to a fixed multi-line sample of the font's symbols, digits, Latin
 * letters and box-drawing characters.
 */
using UnityEngine;
using UnityEngine.UI;

public class scriptTexttest : MonoBehaviour {

	public Text bubbleText;

	public GameObject bubble;
	// Use this for initialization
	void Start () {

		bubbleText.text = "☺☻♥♦♣♠•◘○◙♂♀♪♫☼►◄↕‼▬↨↑↓→←\n∟↔▲▼!#$%&'()*+,-./0123456789:;<=>?\n@ABCDEFGHIJKLMNOPQRSTUVWXYZ\n`abcdefghijklmnopqrstuvwxyz\nîìÄÅÉæÆôöòûùÿÖÜ¢£¥ƒáíóúñÑªº¿¬½¼¡«\n »░▒▓│┤╣║╗┐└┴┬├─┼╚╔╩╦╣║╗•§©®¶\nThanks for using fonts from GlyphWorks2015©.";

	}
	

}
