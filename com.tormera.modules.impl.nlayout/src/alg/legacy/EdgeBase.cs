/*
 * Works out where an edge enters its destination vertex, vertex2. dstInject picks the side of
 * vertex2 and dstOffset gives the position along that side. getDstInjectionPoint, getDstInjectionX
 * and getDstInjectionY each derive the entry position from vertex2's bounds and these two fields,
 * so the fields must be set before any of them is called. A processed flag is set and cleared by
 * process and unprocess, and the other public int and bool fields are kept as working values.
 */
using System;
using com.tormera.modules.impl.nlayout.alg.legacy.geometry;
#pragma warning disable 626
namespace com.tormera.modules.impl.nlayout.alg.legacy
{
	/// <summary>
	///  Class EdgeBase
	///
	///  Edge base is the base class of Edge. It defines two ends of an EdgeBase.
	/// 	@see	Edge
	/// </summary>
	public partial class EdgeBase : Processible
	{
		public int dstOffset;
		/// <summary>
		/// Holds one of the Inject constants below. InjectUnknown or any other value makes all
		/// three injection getters throw.
		/// </summary>
		public int dstInject;
		public const int InjectUnknown = - 1;
		public const int InjectLeft = 1;
		public const int InjectRight = 2;
		public const int InjectUp = 3;
		public const int InjectDown = 4;
		public int aboveSpace;
		public int underSpace;
		public int minY;
		public int maxY;
		public int y;
		public int tempInt;
		public bool tempFlag;
		
		private bool processed;
		[com.ms.vjsharp.cor.JavaFlags(17)]
		public void  process()
		{
			processed = true;
		}
		[com.ms.vjsharp.cor.JavaFlags(17)]
		public void  unprocess()
		{
			processed = false;
		}
		[com.ms.vjsharp.cor.JavaFlags(17)]
		public bool isProcessed()
		{
			{
				bool tempBooleanVariable49 = processed;
				return tempBooleanVariable49;
			}
		}
		[com.ms.vjsharp.cor.JavaFlags(17)]
		public com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point getDstInjectionPoint()
		{
			int x, y;
			// For InjectUp (3) and InjectDown (4), x is measured from vertex2's left by dstOffset
			// and y sits on its top or bottom edge. For example, a left of 10 with dstOffset 5 and
			// InjectUp gives x = 15 and y = top.
			switch (dstInject)
			{
				
				case 3:  {
					x = vertex2.getLeft() + dstOffset;
					y = ((com.tormera.modules.impl.nlayout.alg.legacy.geometry.Rectangle) vertex2).getTop();
					break;
				}
				
				case 4:  {
					x = vertex2.getLeft() + dstOffset;
					y = ((com.tormera.modules.impl.nlayout.alg.legacy.geometry.Rectangle) vertex2).getBottom();
					break;
				}
				
				default:  {
					// For InjectLeft (1) and InjectRight (2), x sits on vertex2's left or right
					// edge and y is measured down from its top by dstOffset.
					switch (dstInject)
					{
						
						case 1:  {
							x = vertex2.getLeft();
							y = vertex2.getTop() + dstOffset;
							break;
						}
						
						case 2:  {
							x = vertex2.getRight();
							y = vertex2.getTop() + dstOffset;
							break;
						}
						
						default:  {
							throw new java.lang.RuntimeException("EDGB001");
						}}
					break;
				}}
			com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point tempPoint50 = new com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point(x, y, this);
			return tempPoint50;
		}
		[com.ms.vjsharp.cor.JavaFlags(17)]
		public int getDstInjectionX()
		{
			// Gives the same x as getDstInjectionPoint without creating a Point.
			switch (dstInject)
			{
				
				case 3:
				case 4:  {
					{
						int tempIntVariable51 = vertex2.getLeft() + dstOffset;
						return tempIntVariable51;
					}
				}
				
				case 1:  {
					{
						int tempIntVariable52 = vertex2.getLeft();
						return tempIntVariable52;
					}
				}
				
				case 2:  {
					{
						int tempIntVariable53 = vertex2.getRight();
						return tempIntVariable53;
					}
				}
				
				default:  {
					throw new java.lang.RuntimeException("EDGB002");
				}}
		}
		[com.ms.vjsharp.cor.JavaFlags(17)]
		public int getDstInjectionY()
		{
			// Gives the same y as getDstInjectionPoint without creating a Point.
			switch (dstInject)
			{
				
				case 3:  {
					int tempIntVariable54 = vertex2.getTop();
					return tempIntVariable54;
				}
				
				case 4:  {
					int tempIntVariable55 = vertex2.getBottom();
					return tempIntVariable55;
				}
				
				case 1:
				case 2:  {
					{
						int tempIntVariable56 = vertex2.getTop() + dstOffset;
						return tempIntVariable56;
					}
				}
				
				default:  {
					throw new java.lang.RuntimeException("EDGB003");
				}}
		}
		[com.ms.vjsharp.cor.JavaFlags(4227076)]
		public virtual new System.Object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			{
				System.Object tempCloneVariable57 = base.MemberwiseClone();
				return tempCloneVariable57;
			}
		}
		[com.ms.vjsharp.cor.JavaFlags(4227073)]
		public override System.String ToString()
		{
			System.String tempVar58 = com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
			return tempVar58;
		}
	}
}
