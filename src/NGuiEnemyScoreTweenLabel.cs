/// <summary>
/// Animates a floating score label with NGUI tweens. Init stores a style and a scale factor, then
/// randomizes the horizontal tween on this object and the vertical tween on the tweenY child. The
/// style chooses the ranges, which of the child's TweenPosition components is driven, and for some
/// styles the durations and delays. StartTweenEffect then replays the color and scale tweens. The
/// label lives on the tweenY object and is looked up once, on first use.
/// </summary>
public class NGuiEnemyScoreTweenLabel : UnityEngine.MonoBehaviour {
	public 	TweenPosition	tweenY;
	public 	UnityEngine.GameObject		tweenYGO;
	
	private NGuiGameManager.EnemyScoreTextStyle 	style;
	private float 	scale;
	private UILabel label; public UILabel Label { get {
			if(this.label == null)
				this.label = this.tweenYGO.GetComponent<UILabel>();
			return this.label;
		}}
	
	public TweenColor tweenColor;
	public TweenScale tweenScale;

	public void Init( NGuiGameManager.EnemyScoreTextStyle style, float scale ){
		this.style = style;
		this.scale = scale;
		this.GenerateRandomTweenX();
		this.GenerateRandomTweenY();
	}
	
	public void InitAsStatic(){}
	/// <summary>
	/// The three Fontana branches pick an end drift of 0 to 200 and a start offset of 0 to 20, each
	/// with a random sign. The SvisleNahoru and Borderlands_orig branches only offset the start by
	/// up to 100 and leave endX at 0, so the label does not drift sideways.
	/// </summary>
	public void GenerateRandomTweenX(){
	  float endX = 0;
		float startX = 0;
		
		if( this.style == NGuiGameManager.EnemyScoreTextStyle.Borderlands_Fontana ){
			endX = UnityEngine.Random.value * 200;
			startX = UnityEngine.Random.value * 20;
			
			if(UnityEngine.Random.value >= 0.5f) endX = -endX;
			if(UnityEngine.Random.value >= 0.5f) startX = -startX;
			
			// Multiplies the current scale endpoints, so running Init twice compounds the factor:
			// a from of 1 with scale 2 becomes 2, then 4.
			this.SetTweenMultipleScale( this.scale, this.scale );
		}else if( this.style == NGuiGameManager.EnemyScoreTextStyle.Borderlands_Fontana2 ){
			endX = UnityEngine.Random.value * 200;
			startX = UnityEngine.Random.value * 20;
			
			if(UnityEngine.Random.value >= 0.5f) endX = -endX;
			if(UnityEngine.Random.value >= 0.5f) startX = -startX;
			
			this.GetComponent<TweenScale>().duration = 0.7f;
			
			this.GetComponent<TweenAlpha>().duration = 0.2f;
			this.GetComponent<TweenAlpha>().delay = 0.5f;
			
			this.GetComponent<TweenPosition>().duration = 0.7f;
			this.tweenY.GetComponent<TweenPosition>().duration = 0.7f;
			
			this.SetTweenMultipleScale( this.scale, this.scale );
		}else if( this.style == NGuiGameManager.EnemyScoreTextStyle.Fontana3Quick ){
			endX = UnityEngine.Random.value * 200;
			startX = UnityEngine.Random.value * 20;
			
			if(UnityEngine.Random.value >= 0.5f) endX = -endX;
			if(UnityEngine.Random.value >= 0.5f) startX = -startX;
			
			this.GetComponent<TweenScale>().duration = 0.4f;
			
			this.GetComponent<TweenAlpha>().duration = 0.2f;
			this.GetComponent<TweenAlpha>().delay = 0.2f;
			
			this.GetComponent<TweenPosition>().duration = 0.7f;
			this.tweenY.GetComponent<TweenPosition>().duration = 0.7f;
			
			this.SetTweenMultipleScale( this.scale, this.scale );
		}else if( this.style == NGuiGameManager.EnemyScoreTextStyle.Borderlands_orig ){
			startX = UnityEngine.Random.value * 100;
			if(UnityEngine.Random.value >= 0.5f) startX = -startX;
			
			this.SetTweenMultipleScale( this.scale, this.scale );
		}else if( this.style == NGuiGameManager.EnemyScoreTextStyle.SvisleNahoru ){
			startX = UnityEngine.Random.value * 100;
			if(UnityEngine.Random.value >= 0.5f) startX = -startX;
			
			this.SetTweenMultipleScale( this.scale, this.scale );
		}else if( this.style == NGuiGameManager.EnemyScoreTextStyle.SvisleNahoru2 ){
			startX = UnityEngine.Random.value * 100;
			if(UnityEngine.Random.value >= 0.5f) startX = -startX;
			
			this.SetTweenMultipleScale( this.scale, this.scale );
		}else if( this.style == NGuiGameManager.EnemyScoreTextStyle.SvisleNahoru3 ){
			startX = UnityEngine.Random.value * 100;
			if(UnityEngine.Random.value >= 0.5f) startX = -startX;
			
			this.GetComponent<TweenScale>().duration = 0.4f;
			
			this.GetComponent<TweenAlpha>().duration = 0.2f;
			this.GetComponent<TweenAlpha>().delay = 0.3f;
			
			this.GetComponent<TweenPosition>().duration = 0.7f;
			// Times the child's second TweenPosition, the one GenerateRandomTweenY drives for this
			// style.
			this.tweenY.GetComponents<TweenPosition>()[1].duration = 0.7f;
			
			this.SetTweenMultipleScale( this.scale, this.scale );
		}
		
		// The end is relative to the start: startX = -10 and endX = 150 moves the label from -10
		// to 140. A style not listed leaves both ends at 0.
		this.GetComponent<TweenPosition>().from = new UnityEngine.Vector3( startX, 0, 0 );
		this.GetComponent<TweenPosition>().to = new UnityEngine.Vector3( endX + startX, 0, 0 );
	}
	
	public void GenerateRandomTweenY(){
		// An offset of 0 to 30, given a random sign in every branch and added to both ends of the
		// vertical tween.
		float randomOffset = UnityEngine.Random.value * 30;
		
		// This style moves the label down by 100 from the offset, while the default branch moves
		// it up by 100.
		if(this.style == NGuiGameManager.EnemyScoreTextStyle.SvisleNahoru ){
			if(UnityEngine.Random.value >= 0.5f) randomOffset = -randomOffset;
			this.tweenY.GetComponent<TweenPosition>().from = new UnityEngine.Vector3( 0, randomOffset, 0 );
			this.tweenY.GetComponent<TweenPosition>().to = new UnityEngine.Vector3( 0, -100 + randomOffset, 0 );
		}else if(this.style == NGuiGameManager.EnemyScoreTextStyle.SvisleNahoru2 ){
			if(UnityEngine.Random.value >= 0.5f) randomOffset = -randomOffset;
			
			// Switches off the child's first TweenPosition and drives the second one, so the child
			// needs at least two of them.
			this.tweenY.GetComponent<TweenPosition>().enabled = false;
			
			TweenPosition tweenPosition = this.tweenY.GetComponents<TweenPosition>()[1];
			tweenPosition.from = new UnityEngine.Vector3( 0, randomOffset, 0 );
		  tweenPosition.to = new UnityEngine.Vector3( 0, 100 + randomOffset, 0 );
			tweenPosition.enabled = true;
		}else if(this.style == NGuiGameManager.EnemyScoreTextStyle.SvisleNahoru3 ){
			if(UnityEngine.Random.value >= 0.5f) randomOffset = -randomOffset;
			
			this.tweenY.GetComponent<TweenPosition>().enabled = false;
			
			TweenPosition tweenPosition = this.tweenY.GetComponents<TweenPosition>()[1];
			tweenPosition.from = new UnityEngine.Vector3( 0, 30 + randomOffset, 0 );
		  // Rises 220 units, from 30 to 250 above the offset.
		  tweenPosition.to = new UnityEngine.Vector3( 0, 250 + randomOffset, 0 );
			tweenPosition.enabled = true;
		}else if(this.style == NGuiGameManager.EnemyScoreTextStyle.Fontana3Quick ){
			if(UnityEngine.Random.value >= 0.5f) randomOffset = -randomOffset;
			
			// This style keeps the first component and rises 120 units, from 30 to 150 above the
			// offset.
			TweenPosition tweenPosition = this.tweenY.GetComponents<TweenPosition>()[0];
			tweenPosition.from = new UnityEngine.Vector3( 0, 30 + randomOffset, 0 );
		  tweenPosition.to = new UnityEngine.Vector3( 0, 150 + randomOffset, 0 );
		}else {
			if(UnityEngine.Random.value >= 0.5f) randomOffset = -randomOffset;
			this.tweenY.GetComponent<TweenPosition>().from = new UnityEngine.Vector3( 0, randomOffset, 0 );
			this.tweenY.GetComponent<TweenPosition>().to = new UnityEngine.Vector3( 0, 100 + randomOffset, 0 );
		}
	}
	
	/** SETTERS **/
	
	public void SetText( string text ){
		this.Label.text = text;
	}
	
	/**
	* Sets the label's text color.
	*/
	public void SetTextColor( UnityEngine.Color color ){
		this.Label.color = color;
	}
	
	/**
	* Sets the start and end size of the scale tween.
	*/
	public void SetTweenScale( float from, float to ){
		this.GetComponent<TweenScale>().from = new UnityEngine.Vector3( from, from, from );
		this.GetComponent<TweenScale>().to = new UnityEngine.Vector3( to, to, to );
	}
	/// <summary>
	/// Unlike SetTweenScale, this scales the existing endpoints per axis: from (1,1,1) and to
	/// (2,2,2) with factors 1.5 and 1.5 become (1.5,1.5,1.5) and (3,3,3).
	/// </summary>
	public void SetTweenMultipleScale( float from, float to ){
		TweenScale scale = this.GetComponent<TweenScale>();
		scale.from = new UnityEngine.Vector3( scale.from.x * from, scale.from.y * from, scale.from.z * from );
		scale.to = new UnityEngine.Vector3( scale.to.x * to, scale.to.y * to, scale.to.z * to );
	}
	
	public void StartTweenEffect(){
		// Each tween is optional. Only the assigned ones are enabled, rewound and played, and the
		// position tweens are not restarted here.
		if(this.tweenColor != null){
			this.tweenColor.enabled = true;
			this.tweenColor.ResetToBeginning();
			this.tweenColor.PlayForward();
		}
		
		if(this.tweenScale != null){
			this.tweenScale.enabled = true;
			this.tweenScale.ResetToBeginning();
			this.tweenScale.PlayForward();
		}
	}

}
