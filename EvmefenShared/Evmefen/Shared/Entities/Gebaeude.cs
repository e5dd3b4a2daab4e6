using System;
using System.Collections.Generic;
using System.Linq;
using Evmefen.Shared.Enums;
using Evmefen.Shared.Entities.ErrorHandling;
using System.Runtime.Serialization;

namespace Evmefen.Shared.Entities{
    [DataContract()]
    [Serializable()]
    public abstract class Gebaeude : IErrorHandling{
		#region Properties
		[DataMember()]
		public string Name{get;set;}
		[DataMember()]
		public string Description{get;set;}
		[DataMember()]
		public string Icon{get;set;}

		/// <summary>
		/// Built from GebaeudeTyp and Id on every read and not a DataMember, so it is never
		/// serialized and follows any change of Id.
		/// </summary>
		public string UniqueId {
			get { return GebaeudeHelper.BuildUniqueId(this.GebaeudeTyp, this.Id); }
		}

		[DataMember()]
		public long Id{get;set;}
		/// <summary>
		/// Gibt die Zeit an die gebraucht wird bis ein Gebaeude gebaut wird
		/// </summary>
		[DataMember()]
		public EntityTimeSpan Bauzeit{get;set;}
		/// <summary>
		/// Gibt an welche aktionen auf dem Gebäude möglich sind, die das Gebäude aufwerten
		/// </summary>
		[DataMember()]
		public List<GebaeudeAufwertungEntry> GebaeudeStufen{get;set;}
		/// <summary>
		/// Gibt an wie das gebäude aussehen soll die Zahl ist die stufe
		/// </summary>
		[DataMember()]
		public Dictionary<int, string> Models{get;set;}
		/// <summary>
		/// Gibt an wieviel vom Vereinsgeländer das Gebaeude Verwendet
		/// X, Y wert gibt an wie groß das Gebaeude ist, also wie viel platz es einnimmt
		/// </summary>
		[DataMember()]
		public VereinsgelaendeVector Size{get;set;}
		/// <summary>
		/// Gibt an ob eine limitierung beim bau vorhanden ist
		/// </summary>
		[DataMember()]
		public List<BauEntry> BauLimitierung{get;set;}
		[DataMember()]
		public bool IsVerschiebbar{get;set;}
		[DataMember()]
		public bool HasGebaeudeLimit{get;set;}

		public abstract GebaeudeTyp GebaeudeTyp{ get; }
		#endregion

		/// <summary>
		/// Creates empty collections so GetBauEntry and HasError can read Count without null
		/// checks. DataContractSerializer does not run constructors, so deserialized instances get
		/// these only from the data.
		/// </summary>
		public Gebaeude()
        {
            Bauzeit = new EntityTimeSpan();
            GebaeudeStufen = new List<GebaeudeAufwertungEntry>();
            BauLimitierung = new List<BauEntry>();
            Models = new Dictionary<int, string>();
        }

		/// <summary>
		/// Picks the build rule for the next instance, indexed by how many instances already exist.
		/// Example with three entries: 0 existing gives entry [0], 2 gives [2], and 3 or more gives
		/// the last entry, or null when HasGebaeudeLimit is set. A negative count throws from the
		/// list indexer.
		/// </summary>
		public BauEntry GetBauEntry (int gebaeudeInstancesCount) {
			// An empty list means there is no limitation and yields null.
			if (this.BauLimitierung.Count == 0) {
				return null;
            }
			else if (this.BauLimitierung.Count <= gebaeudeInstancesCount) {
				if (this.HasGebaeudeLimit) {
					return null;
				}
				return this.BauLimitierung.Last();
			}
			else {
				return this.BauLimitierung[gebaeudeInstancesCount];
			}
		}

		#region Error Handling
        /// <summary>
        /// Returns the first problem found as a message, or an empty string when every check
        /// passes. Checking stops at the first failure, and stage numbers in the messages start at
        /// 1.
        /// </summary>
        public virtual string HasError(DatapackageErrorHandling datapackageErrorHandling) {
            /* Size darf nicht null sein und beide Werte müssen gefüllt sein */
            if (this.Size == null || this.Size.X <= 0 || this.Size.Y <= 0) {
                return this.GetDefaultError() + "Size fehlt! Jedes Gebäude benötigt eine größe.";
            }
            /*  mindesten eine Stufe muss existieren */
            if (this.GebaeudeStufen.Count == 0) {
                return this.GetDefaultError() + "Es muss mindestens 1 GebäudeStufe existieren.";
            }
            /* erste Stufe bei der Aufwertung muss immer resource sein */
            if (this.GebaeudeStufen[0].KostenTyp != GebaeudeAufwertungKostenTyp.Resource) {
                return this.GetDefaultError() + "Die erste GebäudeStufe muss bei der Aufwertung mit Resource bezahlt werden.";
            }
            /* alle 2., 3. u N- Stufen muss mit zwischenitems bezahlt werden */
            for (int i = 1; i < this.GebaeudeStufen.Count; i++) {
                if (this.GebaeudeStufen[i].KostenTyp != GebaeudeAufwertungKostenTyp.Items) {
                    return this.GetDefaultError() + "Die zweite und xte GebäudeStufe muss bei der Aufwertung mit ZwischenItems bezahlt werden.";
                }
            }
            var stufen = 1;
            foreach (var x in this.GebaeudeStufen) {
                
                /* sicherstellen das die GebaudeStufe nicht null ist */
                if (x == null) {
                    return this.GetDefaultGebaeudeStufeError(stufen) + "Aufwertung darf nicht null sein.";
                }
                /* bei einer vorbedingung von gebaeude muss die UniqueId vom Gebaeude gesetzt sein */
                if (x.VorbedinungTyp == GebaeudeAufwertenVorbedinungTyp.Gebaeude) {
                    if (x.VorbedinungGebaeude == null) {
                        return this.GetDefaultGebaeudeStufeError(stufen) + "Bei der Vorbedinung Gebäude muss das Gebäude angegeben sein.";
                    }
                    if (string.IsNullOrEmpty(x.VorbedinungGebaeude.UniqueId) == true) {
                        return this.GetDefaultGebaeudeStufeError(stufen) + "Bei der Vorbedinung Gebäude muss die Gebäude UniqueId gesetzt sein.";
                    }
                    /* es muss sicher gestellt werden das der angegebene Gebäude Typ exitiert */
                    if (datapackageErrorHandling.AllGebaeude.Select(y => y.UniqueId).Contains(x.VorbedinungGebaeude.UniqueId) == false) {
                        return this.GetDefaultGebaeudeStufeError(stufen) + string.Format("Das Gebäude mit der UniqueId: {0} existiert nicht.", x.VorbedinungGebaeude.UniqueId);
                    }
                }
                /* Resource die kosten eines Upgrades */
                if (x.KostenTyp == GebaeudeAufwertungKostenTyp.Resource) {
                    if (x.KostenResource == null || x.KostenResource.Value <= 0) {
                        return this.GetDefaultGebaeudeStufeError(stufen) + "Bei einer KostenTyp von resource muss Value höher als 0 sein.";
                    }
                }
                /* Items die Kosten eines Upgrades */
                else if (x.KostenTyp == GebaeudeAufwertungKostenTyp.Items) {
                    if (x.KostenItems == null || x.KostenItems.Count <= 0) {
                        return this.GetDefaultGebaeudeStufeError(stufen) + "Bei einer KostenTyp von Items müssen Items definiert sein.";
                    }
                    else if (x.KostenItems.Count != 3) {
                        return this.GetDefaultGebaeudeStufeError(stufen) + "Bei einer KostenTyp von Items muss genau 3 Items angegeben sein.";
                    }
                    /* Items müssen existieren, außerdem muss der Value mindestes 1 sein */
                    foreach (var kvp in x.KostenItems) {
                        if (kvp.Value <= 0) {
                            return this.GetDefaultGebaeudeStufeError(stufen) + "Bei einer KostenTyp von Items muss es mindestens 1 Item pro Item verlangt werden.";
                        }
                        else if (datapackageErrorHandling.AllItems.Where(z => z is Evmefen.Shared.Entities.Items.ZwischenItem).All(z => z.UniqueId != kvp.Key) == true) {
                            return this.GetDefaultGebaeudeStufeError(stufen) + string.Format("Das ZwischeItem existiert nicht: {0}", kvp.Key);
                        }
                    }
                }
                /* Belohnung muss auch angegeben sein */
                if (x.BelohungClublevelPunkte <= 0) {
                    return this.GetDefaultGebaeudeStufeError(stufen) + "Clublevelpunkte müssen als Belohnung geben.";
                }
                /* Bauzeit, falls gesetzt, muss positiv sein */
                if (x.Bauzeit != null && x.Bauzeit.ToTimeSpan().TotalSeconds < 0) {
                    return this.GetDefaultGebaeudeStufeError(stufen) + "Bauzeit muss immer positiv sein.";
                }
                stufen++;
            }
            return string.Empty;
        }
		/// <summary>
		/// Prefix for building-level messages; the specific text is appended directly after the
		/// colon and space.
		/// </summary>
		protected string GetDefaultError () {
			return string.Format("Das Gebaeude: {0} enthält Fehler: ", this.UniqueId);
		}
		private string GetDefaultGebaeudeStufeError (int stufe) {
			return string.Format("Das Gebaeude: {0} mit der GebäudeStufe: {1} enthält fehler: ", this.UniqueId, stufe);
		}
		#endregion
    }
}
