/*
 * Success flag fixed by the constructor, exposed both as IsSucceeded and as its negation IsFailed.
 */
using UnityEngine;

public class WP8_Result  {
	protected bool _IsSucceeded = true;
	
	public WP8_Result( bool IsResultSucceeded ) {
		_IsSucceeded = IsResultSucceeded;
	}
	
	public bool IsSucceeded {
		get {
			return _IsSucceeded;
		}
	}
	
	public bool IsFailed {
		get {
			return !_IsSucceeded;
		}
	}
}
