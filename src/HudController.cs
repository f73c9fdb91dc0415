/*
 * Writes score, lives, status messages and hull health onto UI elements. Two text fields are
 * shared: restartText shows lives until the restart prompt replaces it, and gameOverText shows
 * either 'Killed' or 'Game Over!'.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class HudController : MonoBehaviour {

	public Text scoreText;
	public Text restartText;
	public Text gameOverText;
	public Text healthText;

	public Slider healthSlider;
	public Image healthSliderImage;
	private Color originalSliderColor; 

	// Use this for initialization
	void Start () {
		restartText.text = string.Empty;
		gameOverText.text = "";
		healthText.text = string.Empty;

		// Captured once so SetHealth can restore the color after health climbs back above 40.
		originalSliderColor = healthSliderImage.color; 
	}

	void Restart(){
		Start ();
	}

	public void SetScore(int score){
		scoreText.text = "Score: " + score; 
	}

	public void ShowGameOverMessage(){
		gameOverText.text = "Game Over!";

	}

	public void SetGameOver(String message){
		gameOverText.text = message; 
	}

	public void ShowRestartMessage(){
		restartText.text = "Press 'R' to Restart"; 
	}

	public void SetRestart(string message){
		restartText.text = message; 
	}

	public void ShowKilled(){
		gameOverText.text = "Killed";
	}

	public void HideKilled(){
		gameOverText.text = string.Empty;
	}

	public void SetLivesRemaining(int lives){
		restartText.text = "Lives: " + lives;
	}

	public void SetHealth(float health){
		healthSlider.value = health;

		// At 40 or below the bar turns red: 41 keeps the original color and 40 does not.
		if (health <= 40) {
			healthSliderImage.color = Color.red;
		} else {
			healthSliderImage.color = originalSliderColor;
		}
	}
}
