using System;

namespace com.tormera.modules.nlayout.geometry
{
	
	
	/// <summary>
	/// Holds a 2D rotation as its cos and sin pair rather than as an angle, so the angle is never
	/// stored and cannot be read back.
	/// </summary>
	public class Rotation
	{
		
		/// <summary>
		/// Builds an instance of rotation with angle equals to zero.
		/// </summary>
		public Rotation() : this(0.0)
		{
		}
		
		/// <summary>
		/// Builds a rotation instance which rotates a vertex at a given right angle.
		/// The specified right angle is measured from increasing X coordinate direction 
		/// to increasing Y coordinate direction in the 2D real plane.
		/// Remark:
		/// ownership - the client also has a reference to the specified right angle.
		/// </summary>
		public Rotation(System.Double angle)
		{
			// sin 0 and cos 1 are set first so the fields hold the zero rotation before the angle
			// is applied.
			Rotation b = this;
			this.sin = 0.0;
			this.cos = 1.0;
			b._set_rotation(angle);
		}
		
		/// <summary>
		/// Builds a rotation instance which rotates a vertex 'cos' and 'sin' 
		/// at a right angle.
		/// If the specified parameters do not make a valid rotation,
		/// the rotation at angle zero is used.
		/// <B>Remark!</B>
		/// Ownership - the client also has references to all sent parameters.
		/// </summary>
		public Rotation(System.Double cos, System.Double sin)
		{
			this.sin = 0.0;
			this.cos = 1.0;
			// A pair counts as valid when cos*cos + sin*sin lies within 1e-5 of 1; for example
			// (0.6, 0.8) is accepted and (1, 1) is not.
			if (Rotation.rotationIsValid(cos, sin))
			{
				this.sin = sin;
				this.cos = cos;
			}
			else
			{
				// An invalid pair is replaced by the zero rotation, so a bad input gives cos 1 and
				// sin 0 without an error.
				this.sin = Math.Sin(0.0);
				this.cos = Math.Cos(0.0);
			}
		}
		
		/// <summary>Private setter for rotating 'this'</summary>
		private void  _set_rotation(System.Double angle)
		{
			sin = Math.Sin(angle);
			cos = Math.Cos(angle);
		}
		
		/// <summary>
		/// Tells whether 'this rotation matrix' is a valid rotation.
		/// A matrix which rotates a vertex at a certain angle is valid
		/// iff its determinant is 1.
		/// </summary>
		public virtual System.Boolean isValid()
		{
			System.Boolean ret_val = Rotation.rotationIsValid(cos, sin);
			return ret_val;
		}
		
		/// <summary>
		/// Tells whether a given pair 'cos' and 'sin' creates 
		/// a valid rotation matrix or not.
		/// A matrix which rotates a vertex at a certain angle is valid
		/// iff its determinant is 1.
		/// Remark.
		/// The tolerance value is 1e-5;
		/// </summary>
		public static System.Boolean rotationIsValid(System.Double cos, System.Double sin)
		{
			System.Double toll = 1e-5;
			// For a matrix [[cos, -sin], [sin, cos]] the determinant is cos*cos + sin*sin, so this
			// checks for determinant 1 within the tolerance.
			System.Boolean ret_val = Math.Abs(cos * cos + sin * sin - 1.0) <= toll;
			return ret_val;
		}
		
		/// <summary>
		/// Setter for cos in the rotation matrix.
		/// Remark.
		/// Ownership - the client also has a reference to the parameter.
		/// </summary>
		public virtual void  setCos(System.Double cos)
		{
			// No validity check is made here; after setCos alone the pair may fail isValid until
			// sin is set to match.
			this.cos = cos;
		}
		
		/// <summary>
		/// Getter for cos in the rotation matrix.
		/// Remark.
		/// Ownership - the client owns the result value.
		/// </summary>
		public virtual System.Double getCos()
		{
			return this.cos;
		}
		
		/// <summary>
		/// Setter for sin in the rotation matrix.
		/// Remark.
		/// Ownership - the client also has a reference to the parameter.
		/// </summary>
		public virtual void  setSin(System.Double sin)
		{
			this.sin = sin;
		}
		
		/// <summary>
		/// Getter for sin in the rotation matrix.
		/// Remark.
		/// Ownership - the client owns the result value.
		/// </summary>
		public virtual System.Double getSin()
		{
			return this.sin;
		}
		
		/// <summary>
		/// Builds a rotation instance which rotates a vertex a given right angle.
		/// The specified right angle is measured from increasing X coordinate direction 
		/// to increasing Y coordinate direction in the 2D real plane.
		/// Remark:
		/// ownership - the client also has a reference to the specified right angle.
		/// </summary>
		public virtual void  setRotation(System.Double angle)
		{
			Rotation b = this;
			b._set_rotation(angle);
		}
		
		/// <summary>
		/// Gets a copy of the current rotation.
		/// </summary>
        public virtual Rotation getCopy()
		{
            // Goes through the checked constructor, so a copy of an invalid pair comes back as the
            // zero rotation and not as an exact copy.
            Rotation ret_val = new Rotation(cos, sin);
			return ret_val;
		}

        public override String ToString()
        {
            String ret_val = this.GetType().FullName + "@" + this.GetHashCode().ToString("x");
            return ret_val;
        }
		private System.Double sin;
		private System.Double cos;
	}
}
