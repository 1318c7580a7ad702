using System;
using com.tormera.modules.impl.nlayout.alg.legacy.auto;
using com.tormera.modules.impl.nlayout.alg.legacy.geometry;

using PointClass = com.tormera.modules.impl.nlayout.alg.legacy.geometry.Point;

namespace com.tormera.modules.impl.nlayout.alg.legacy.increment
{
	public sealed partial class AbsPosAssigner
	{
		public AbsPosAssigner()
		{
			myVertices = null;
			n_Levels = -1;
			absLevels = null;
			levelYs = null;
		}
		/// <summary>
		/// Запускает процес определения абсолютных позиций вершин на слое.
		/// </summary>
		/// <param name="vertices">набор вершин, для которых определяются абсолютные позиции.</param>
		/// <param name="edges">село связей между вершинами; не используется.</param>
		/// <param name="n_Levels">количество слоев, на которые разбиты вершины; должно быть строго положительным.</param>
		public void assignAbsPos(
			Vertex[] vertices ,
			Edge[] edges ,
			int n_Levels)
		{
			var me = this;
			this.myVertices = vertices;
			this.n_Levels = n_Levels;
			me.createLevels();
			me.calculateAverageYsForLevels();

			for (var level = 0; level < this.n_Levels; level++)
			{
				me.assignAbsPosOnLevel(level);
			}

			for (var i = 0; i < this.myVertices.Length; i++)
			{
				Vertex vertex = this.myVertices[i];
				if (vertex.isSelected())
				{
					me.assignAbsPositions(vertex);
				}
			}
		}

		/// <returns>разбиение вершин по уровням;
		/// для каждого уровня вернуть массив вершин из уровня отсортированн по их абсолютной позиции с слое,
		/// за исключением {@link com.tormera.modules.impl.nlayout.alg.legacy.Vertices.Vertex#UNDEFINED не определенных}</returns>
		public Vertex[][] getLevels()
		{
			Vertex[][] returnResult = this.absLevels;
			return returnResult;
		}

		/// <summary>
		/// Вычилсяет координиту "y" для каждого уровня,
		/// как середину между верхней и нижней границами невыбранных и не фиктивных вершин уровня.
		/// <p> Для каждого уровня, если все вершины отмечены как {@linkplain Vertex#isSelected выбранные} или фиктивные,
		/// устанавливается координата "y" равной int.MinValue.
		/// </summary>
		private void calculateAverageYsForLevels()
		{
			var me = this;
			int i, top, bottom;

			int dlength = this.absLevels.Length;
			if (dlength < 0)
			{
				throw new java.lang.NegativeArraySizeException();
			}
			else
			{
				this.levelYs = new int[dlength];
			}
			for (i = 0; i < this.absLevels.Length; i++)
			{
				top = int.MaxValue;
				bottom = int.MinValue;

				foreach (Vertex vertex in this.absLevels[i])
				{
					if (!vertex.isSelected()
							&& !vertex.isDummy)
					{
						top = Math.Min(top, vertex.getTop());
						bottom = Math.Max(bottom, vertex.getBottom());
					}
				}
				// A level with no unselected, non-dummy vertex is marked int.MinValue; compareVert
				// then leaves the order of two dummies on it unchanged. Example: tops 10 and 30,
				// bottoms 50 and 70, give y = (10 + 70) / 2 = 40.
				this.levelYs[i] = top == int.MaxValue ? int.MinValue : (top + bottom) / 2;
			}
		}

		/// <summary>
		/// устанавливает абсолюьные позиции вершинам на заданном слое.
		/// </summary>
		/// <param name="level">индекс уровня</param>
		private void assignAbsPosOnLevel(int level)
		{
			Vertex[] vertices = this.absLevels[level];
			// Selection sort driven by compareVert, which returns true when the later vertex
			// belongs before the earlier one. Selected vertices always lose the comparison, so
			// they collect at the end of the level.
			for (var i = 0; i < vertices.Length - 1; i++)
			{
				for (var j = i + 1; j < vertices.Length; j++)
				{
					if (this.compareVert(vertices[j], vertices[i]))
					{
						Vertex temp = vertices[i];
						vertices[i] = vertices[j];
						vertices[j] = temp;
					}
				}
			}
			for (var i = 0; i < vertices.Length; i++)
			{
				Vertex vertex = vertices[i];
				if (!vertex.isSelected())
				{
					// Unselected vertices take their index as position; selected ones stay at -1
					// until assignAbsPositions slots them in, and placeCrossings only counts
					// neighbours with absPos >= 0.
					vertex.absPos = i;
				}
				else
				{
					vertex.absPos = -1;
				}
			}
		}

		/// <summary>
		/// Сравнивает левую и правую вершини и определяет нужна ли их перестановка.
		/// </summary>
		/// <param name="a">левая вершина</param>
		/// <param name="b">правая вершина</param>
		/// <returns> {@code true} если вершини нужно переставить; иначе {@code false}</returns>
		private bool compareVert(Vertex a, Vertex b)
		{
			bool returnResult;
			if (a.isSelected())
			{
				returnResult = false;
			}
			else if (b.isSelected())
			{
				returnResult = true;
			}
			else if (!a.isDummy && !b.isDummy)
			{

				// Compares doubled centres (left + right) to avoid division; a goes first when its
				// centre is further left.
				returnResult = (a.getLeft() + a.getRight() < b.getLeft() + b.getRight()?1:0) != 0;
			}
			else if (a.isDummy && b.isDummy)
			{
				int y = this.levelYs[a.level];
				if (y == int.MinValue)
				{
					returnResult = false;
				}
				else
				{
					/*
					 * Сравнить пересечения ломанных. можно рассматривать пересечения на прощьаде горизонтальной линии
					 */
					Edge l = DummyVerticesManager.getOrigin(a);
					Edge r = DummyVerticesManager.getOrigin(b);
					if (l.getPointCount() < 2 || r.getPointCount() < 2)
					{
						throw new java.lang.RuntimeException("IAPAS002");
					}

					PointClass p0 = null, p1 = null;
					for (var idx = 0; idx < l.getPointCount() - 1; idx++)
					{
						p0 = l.getPointAt(idx);
						p1 = l.getPointAt(idx + 1);
						if (Math.Min(p0.y, p1.y) <= y && y <= Math.Max(p0.y, p1.y))
						{
							break;
						}
					}
					int lx = 0;
					// A horizontal segment has no single crossing point, so the x stays 0. If no
					// segment spans y, the last segment is used.
					if (p0.y != p1.y)
					{
						lx = Geometer.calculateIntersectionWithHorizontal(p0.x, p0.y, p1.x, p1.y, y);
					}
					for (var idx = 0; idx < r.getPointCount() - 1; idx++)
					{
						p0 = r.getPointAt(idx);
						p1 = r.getPointAt(idx + 1);
						if (Math.Min(p0.y, p1.y) <= y && y <= Math.Max(p0.y, p1.y))
						{
							break;
						}
					}
					int rx = 0;
					if (p0.y != p1.y)
					{
						rx = Geometer.calculateIntersectionWithHorizontal(p0.x, p0.y, p1.x, p1.y, y);
					}
					returnResult = (lx < rx?1:0) != 0;
				}
			}
			else
			{
				// Normalizes so that a is the real vertex and b the dummy; order records the swap
				// so the result keeps the original meaning of "b belongs before a".
				bool order = false;
				if (a.isDummy)
				{
					Vertex temp = a;
					a = b;
					b = temp;
					order = true;
				}

				int l = (a.getLeft() + a.getRight()) / 2;
				int y = (a.getTop() + a.getBottom()) / 2;
				Edge r = DummyVerticesManager.getOrigin(b);
				if (r.getPointCount() < 2)
				{
					throw new java.lang.RuntimeException("IAPAS003");
				}

				PointClass p0 = null, p1 = null;
				for (var idx = 0; idx < r.getPointCount() - 1; idx++)
				{
					p0 = r.getPointAt(idx);
					p1 = r.getPointAt(idx + 1);
					if (Math.Min(p0.y, p1.y) <= y && y <= Math.Max(p0.y, p1.y))
					{
						break;
					}
				}
				int x = 0;
				if (p0.y != p1.y)
				{
					x = Geometer.calculateIntersectionWithHorizontal(p0.x, p0.y, p1.x, p1.y, y);
				}

				returnResult = (!order
						? (x > l?1:0)
						: (x < l?1:0)) != 0;
			}
			return returnResult;
		}

		/// <summary>
		/// Вычисляет положение вершины на слое.
		/// <p> Определяет между какими двумя соседними вершинами, которые уже имеют абсолютную позицию, можно
		/// поместить вершину, и насколько это улучшит распределение.
		/// </summary>
		/// <param name="vertex">вершина, положение которой на слое надо определить</param>
		private void assignAbsPositions(Vertex vertex)
		{
			var me = this;
			int level = vertex.level;
			Vertex[] absLevels = this.absLevels[level];

			var minCrossings = int.MaxValue;
			var bestPosition = -1;
			// Tries every slot from 0 up to and including the slot of the vertex being placed.
			// Because selected vertices not yet placed sit at the end of the level, this covers
			// every gap between placed vertices. It relies on the level holding the vertex being
			// placed.
			for (var position = 0; position == 0 || absLevels[position - 1] != vertex; position++)
			{
				// minCrossings is passed as the limit so placeCrossings can stop early once this
				// candidate cannot win. On equal scores the leftmost position is kept.
				int crossings = me.placeCrossings(vertex, position, minCrossings);
				if (crossings < minCrossings)
				{
					minCrossings = crossings;
					bestPosition = position;
				}
			}

			// изменить положение вершин так, чтобы вершина была на лучшем месте
			me.changePositions(vertex, bestPosition);
		}

		/// <summary>
		/// Вычиляет количество пересечений, которые будут образованны при размещении вершины
		/// на заданной позиции.
		/// </summary>
		/// <param name="vertex">вершина, положение которой определяется.</param>
		/// <param name="position">позиция слоя, на которую пробуем расположить вершину.</param>
		/// <param name="limitCrossings"> если при определении количества мест пересечений,
		/// количество найденных этого больше limitCrossings, то построчет останавливается
		/// и возвращаемое значение равно найденному количеству.</param>
		/// <returns>подсчитанное количество пересечений.</returns>
		private int placeCrossings(Vertex vertex, int position, int limitCrossings)
		{
			int level = vertex.level;
			Vertex[] absLevels = this.absLevels[level];
			Link[] links = vertex.myLinks;
			int returnResult = 0;
			for (var i = 0; i < links.Length; i++)
			{
				Vertex v = links[i].myVertex;
				if (v.absPos >= 0 && v != vertex)
				{

					int levelv = v.level;
					int posv = v.absPos;
					if (levelv == level)
					{
						// вершины на одном уровне
						if (posv >= position)
						{
							posv++;
						}
						int dif = Math.Abs(posv - position);
						// Same-level neighbours: an adjacent one (dif 1) costs nothing, otherwise
						// dif + 3. Existing positions at or after the slot are shifted by one as
						// if the vertex were already inserted. Example: slot 2, neighbour at 4
						// becomes 5, cost 3 + 3 = 6.
						returnResult += (dif != 1?dif + 3:0);
						// ( == 1 ? 0 : dif + 3 ) - специально,
						// чтобы исключить слишком большой вес пересечений соседних вершин,
						// которые к тому же приходиться вносить в обмен,
						// аппроксимация - 1 пер + 3*(1<dif)
					}
					else
					{
						// вершины на разных уровнях
						for (var j = 0; !absLevels[j].isSelected(); j++)
						{
							Vertex wire = absLevels[j];
							foreach (Link sl in wire.myLinks)
							{
								Vertex linked = sl.myVertex;
								if (linked.level == levelv)
								{
									// A link from a placed vertex on the left of the slot to a
									// point right of posv, or the reverse, is counted as one
									// crossing weighted 10.
									if (j < position && linked.absPos > posv || j >= position && linked.absPos < posv)
									{
										returnResult += 10;
									}
								}
							}
						}
					}

					// предварительное прекращение подсчетов количества пересечений.
					// связанно с тем, что результат работы этой функции зависит
					// от количества пересечений, которые может образовать рассматриваемая вершина
					// в отличии от других вершин.
					if (returnResult > limitCrossings)
					{
						return returnResult;
					}
				}
			}

			// Counts links from vertices left of the slot that reach same-level vertices at or
			// right of it: 4 for the vertex now at the slot, 1 for those further right.
			if (position > 0 && !absLevels[position].isSelected())
			{
				for (var i = 0; i < position; i++)
				{
					Vertex wire = absLevels[i];
					links = wire.myLinks;
					for (var j = 0; j < links.Length; j++)
					{
						Vertex v = links[j].myVertex;
						if (v.level == level)
						{
							int dist = v.absPos - position;
							if (dist >= 0)
							{
								returnResult += (dist != 0?1:4);
							}
						}
					}
				}
			}

			return returnResult;
		}

		/// <summary>
		/// изменяет положение вершин так, чтобы вершину разместить на слое в заданной позиции.
		/// </summary>
		/// <param name="vertex">вершина, положение которой надо определить.</param>
		/// <param name="position">позиция слоя, на которую надо поместить вершину.</param>
		private void changePositions(Vertex vertex, int position)
		{
			int level = vertex.level;
			Vertex[] absLevels = this.absLevels[level];
			int k = absLevels.Length - 1;
			// Searches only the selected tail of the level from the end. If vertex is not in that
			// tail, the check below throws.
			for (; absLevels[k].isSelected(); k += -1)
			{
				if (absLevels[k] == vertex)
				{
					break;
				}
			}
			if (absLevels[k] != vertex)
			{
				throw new java.lang.RuntimeException("IAPAS004");
			}
			// Shifts entries in [position, k) one step right, updating absPos, then puts the
			// vertex at position.
			for (var ii = k; ii > position; ii += -1)
			{
				absLevels[ii] = absLevels[ii - 1];
				absLevels[ii].absPos = ii;
			}
			absLevels[position] = vertex;
			vertex.absPos = position;
		}

		private int n_Levels;
		private int[] levelYs;
	}
}
