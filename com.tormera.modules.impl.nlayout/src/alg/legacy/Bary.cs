/*
 * Computes a vertex's barycenters: the mean absPos of its neighbours one level below (myBarX), one
 * level above (myBarY) and on both levels (myBar), each scaled by 1000 and left at -1 when there
 * is no such neighbour. The comparison methods then order vertices by these values.
 */
namespace com.tormera.modules.impl.nlayout.alg.legacy {
	public sealed class Bary {
		private int myBarX;
		private int myBarY;
		private int myBar;

		public Bary() {
		}

		/// <summary>
		/// A positive toward counts only the level above, a negative one only the level below, and
		/// zero counts both. Neighbours below at absPos 2 and 3 give myBarX = 1000*5/2 = 2500.
		/// </summary>
		public void calculateFor(Vertex v, int toward) {
			myBar = myBarY = myBarX = -1;
			int downSum = 0;
			int upToward = 0;
			int downToward = 0;
			int upSum = 0;
			int vLevel = v.level;
			foreach (Link l in v.myLinks) {
				Vertex v1 = l.myVertex;
				int ll = v1.level;
				if (toward >= 0 && ll == vLevel + 1) {
					upToward += v1.absPos;
					upSum++;
				} else if (toward <= 0 && ll == vLevel - 1) {
					downToward += v1.absPos;
					downSum++;
				}
			}
			if (downSum != 0) {
				this.myBarX = 1000 * downToward / downSum;
			}
			if (upSum != 0) {
				this.myBarY = 1000 * upToward / upSum;
			}
			if (downSum + upSum != 0) {
				this.myBar = 1000 * (downToward + upToward) / (downSum + upSum);
			}
		}

		public bool equalTo(Bary bo) {
			if (this.myBarX < 0 || bo.myBarX < 0) {
				if (this.myBarY >= 0 && bo.myBarY >= 0 && this.myBarY != bo.myBarY) {
					return false;
				}
				return true;
			}
			if (this.myBarY < 0 || bo.myBarY < 0) {
				return this.myBarX == bo.myBarX;
			}
			return this.myBar == bo.myBar;
		}

		public bool lessThan(Bary bo) {
			if (this.myBarX < 0 || bo.myBarX < 0) {
				if (this.myBarY < 0 || bo.myBarY < 0 || this.myBarY >= bo.myBarY) {
					return false;
				}
				return true;
			}
			if (this.myBarY < 0 || bo.myBarY < 0) {
				return this.myBarX < bo.myBarX;
			}
			return this.myBar < bo.myBar;
		}

		public bool greaterThan(Bary bo) {
			return bo.lessThan(this);
		}
	}
}
