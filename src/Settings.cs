// The app's settings (the Xam.Plugins.Settings "Helpers/Settings.cs"): each value kept through Plugin.Settings.
using Plugin.Settings;
using Plugin.Settings.Abstractions;

namespace IxraTia
{
	/// <summary>
	/// Every property reads or writes CrossSettings.Current under its own key at the moment of
	/// access. Nothing is cached here, so whatever was last written anywhere is what the next read
	/// returns from the store.
	/// </summary>
	public static class Settings
	{
		/// <summary>
		/// Looked up on each access rather than kept in a field, so the store in place at that
		/// moment is used.
		/// </summary>
		static ISettings AppSettings { get { return CrossSettings.Current; } }

		// conducteur
		const string NomKey = "Nom";
		/// <summary>
		/// Key strings are the names stored in the settings. Changing one orphans the saved value,
		/// which then reads as the default, and two properties sharing a key would overwrite each
		/// other.
		/// </summary>
		public static string NomSettings { get { return AppSettings.GetValueOrDefault(NomKey, string.Empty); } set { AppSettings.AddOrUpdateValue(NomKey, value); } }
		const string PrenomKey = "Prenom";
		/// <summary>
		/// String values default to string.Empty, so a never-set or removed key reads as "" rather
		/// than null.
		/// </summary>
		public static string PrenomSettings { get { return AppSettings.GetValueOrDefault(PrenomKey, string.Empty); } set { AppSettings.AddOrUpdateValue(PrenomKey, value); } }
		const string TelephoneKey = "Telephone";
		/// <summary>
		/// Nom, Prenom, Telephone, Email and Societe, together with Couvert, are loaded into
		/// MonComptePage's form; DeleteDeclarationSettings removes none of them.
		/// </summary>
		public static string TelephoneSettings { get { return AppSettings.GetValueOrDefault(TelephoneKey, string.Empty); } set { AppSettings.AddOrUpdateValue(TelephoneKey, value); } }
		const string EmailKey = "Email";
		/// <summary>
		/// Each getter and setter pair uses one key constant, so the name read is always the name
		/// written.
		/// </summary>
		public static string EmailSettings { get { return AppSettings.GetValueOrDefault(EmailKey, string.Empty); } set { AppSettings.AddOrUpdateValue(EmailKey, value); } }
		const string SocieteKey = "Societe";
		public static string SocieteSettings { get { return AppSettings.GetValueOrDefault(SocieteKey, string.Empty); } set { AppSettings.AddOrUpdateValue(SocieteKey, value); } }
		const string CouvertKey = "Couvert";
		/// <summary>
		/// The default's type chooses GetValueOrDefault's type: false here reads a bool, just as 0
		/// reads an int for IdDeclarationSinistre.
		/// </summary>
		public static bool CouvertSettings { get { return AppSettings.GetValueOrDefault(CouvertKey, false); } set { AppSettings.AddOrUpdateValue(CouvertKey, value); } }
		const string IsFirstConnectedKey = "IsFirstConnected";
		/// <summary>
		/// App reads this at start: false, the default for a fresh store, shows FormPage, and true
		/// shows RootPage.
		/// </summary>
		public static bool IsFirstConnectedSettings { get { return AppSettings.GetValueOrDefault(IsFirstConnectedKey, false); } set { AppSettings.AddOrUpdateValue(IsFirstConnectedKey, value); } }

		// contrat et véhicule
		const string TypePoliceAssuranceKey = "TypePoliceAssurance";
		/// <summary>
		/// TypePoliceAssurance is stored but, unlike NumPoliceAssurance, not prefilled by
		/// MonComptePage.
		/// </summary>
		public static string TypePoliceAssuranceSettings { get { return AppSettings.GetValueOrDefault(TypePoliceAssuranceKey, string.Empty); } set { AppSettings.AddOrUpdateValue(TypePoliceAssuranceKey, value); } }
		const string NumPoliceAssuranceKey = "NumPoliceAssurance";
		/// <summary>
		/// Kept with the contract and vehicle values, which DeleteDeclarationSettings leaves alone;
		/// MonComptePage prefills its field from this one.
		/// </summary>
		public static string NumPoliceAssuranceSettings { get { return AppSettings.GetValueOrDefault(NumPoliceAssuranceKey, string.Empty); } set { AppSettings.AddOrUpdateValue(NumPoliceAssuranceKey, value); } }
		const string ImmatriculationKey = "Immatriculation";
		/// <summary>
		/// This is the driver's key; the Tiers registration uses ImmatriculationTiers, so the two
		/// never overwrite each other.
		/// </summary>
		public static string ImmatriculationSettings { get { return AppSettings.GetValueOrDefault(ImmatriculationKey, string.Empty); } set { AppSettings.AddOrUpdateValue(ImmatriculationKey, value); } }
		const string IdVehiculeKey = "IdVehicule";
		/// <summary>
		/// IdVehicule, IdOrganisation and IdContrat are stored as strings, unlike
		/// IdDeclarationSinistre, which is an int.
		/// </summary>
		public static string IdVehiculeSettings { get { return AppSettings.GetValueOrDefault(IdVehiculeKey, string.Empty); } set { AppSettings.AddOrUpdateValue(IdVehiculeKey, value); } }
		const string CodeTypeVehiculeKey = "CodeTypeVehicule";
		/// <summary>
		/// CodeTypeVehicule, TypeVehicule and DesignationVehiculeTypeCode are independent keys;
		/// setting one never updates the others.
		/// </summary>
		public static string CodeTypeVehiculeSettings { get { return AppSettings.GetValueOrDefault(CodeTypeVehiculeKey, string.Empty); } set { AppSettings.AddOrUpdateValue(CodeTypeVehiculeKey, value); } }
		const string TypeVehiculeKey = "TypeVehicule";
		public static string TypeVehiculeSettings { get { return AppSettings.GetValueOrDefault(TypeVehiculeKey, string.Empty); } set { AppSettings.AddOrUpdateValue(TypeVehiculeKey, value); } }
		const string DesignationVehiculeTypeCodeKey = "DesignationVehiculeTypeCode";
		public static string DesignationVehiculeTypeCodeSettings { get { return AppSettings.GetValueOrDefault(DesignationVehiculeTypeCodeKey, string.Empty); } set { AppSettings.AddOrUpdateValue(DesignationVehiculeTypeCodeKey, value); } }
		const string IdOrganisationKey = "IdOrganisation";
		public static string IdOrganisationSettings { get { return AppSettings.GetValueOrDefault(IdOrganisationKey, string.Empty); } set { AppSettings.AddOrUpdateValue(IdOrganisationKey, value); } }
		const string IdContratKey = "IdContrat";
		public static string IdContratSettings { get { return AppSettings.GetValueOrDefault(IdContratKey, string.Empty); } set { AppSettings.AddOrUpdateValue(IdContratKey, value); } }
		const string NumeroAssistanceKey = "NumeroAssistance";
		/// <summary>
		/// NumeroAssistance is the last key, in declaration order, that DeleteDeclarationSettings
		/// keeps.
		/// </summary>
		public static string NumeroAssistanceSettings { get { return AppSettings.GetValueOrDefault(NumeroAssistanceKey, string.Empty); } set { AppSettings.AddOrUpdateValue(NumeroAssistanceKey, value); } }

		// sinistre
		const string DateKey = "Date";
		/// <summary>
		/// From here on, every key belongs to the declaration and appears in
		/// DeleteDeclarationSettings' list.
		/// </summary>
		public static string DateSettings { get { return AppSettings.GetValueOrDefault(DateKey, string.Empty); } set { AppSettings.AddOrUpdateValue(DateKey, value); } }
		const string HeureKey = "Heure";
		/// <summary>
		/// Date and Heure are kept as strings; nothing here checks or parses their format.
		/// </summary>
		public static string HeureSettings { get { return AppSettings.GetValueOrDefault(HeureKey, string.Empty); } set { AppSettings.AddOrUpdateValue(HeureKey, value); } }
		const string DateFormatedKey = "DateFormated";
		/// <summary>
		/// DateFormated and HeureFormated are stored apart from Date and Heure, and writing one
		/// never changes the other.
		/// </summary>
		public static string DateFormatedSettings { get { return AppSettings.GetValueOrDefault(DateFormatedKey, string.Empty); } set { AppSettings.AddOrUpdateValue(DateFormatedKey, value); } }
		const string HeureFormatedKey = "HeureFormated";
		public static string HeureFormatedSettings { get { return AppSettings.GetValueOrDefault(HeureFormatedKey, string.Empty); } set { AppSettings.AddOrUpdateValue(HeureFormatedKey, value); } }
		const string GeolocKey = "Geoloc";
		/// <summary>
		/// Geoloc holds one string, not separate latitude and longitude values.
		/// </summary>
		public static string GeolocSettings { get { return AppSettings.GetValueOrDefault(GeolocKey, string.Empty); } set { AppSettings.AddOrUpdateValue(GeolocKey, value); } }
		const string DescriptionKey = "Description";
		public static string DescriptionSettings { get { return AppSettings.GetValueOrDefault(DescriptionKey, string.Empty); } set { AppSettings.AddOrUpdateValue(DescriptionKey, value); } }
		const string IsBlessesKey = "IsBlesses";
		/// <summary>
		/// IsBlesses is a bool among string values, but it is cleared with them like the rest of
		/// this group.
		/// </summary>
		public static bool IsBlessesSettings { get { return AppSettings.GetValueOrDefault(IsBlessesKey, false); } set { AppSettings.AddOrUpdateValue(IsBlessesKey, value); } }
		const string TypeSinistreKey = "TypeSinistre";
		public static string TypeSinistreSettings { get { return AppSettings.GetValueOrDefault(TypeSinistreKey, string.Empty); } set { AppSettings.AddOrUpdateValue(TypeSinistreKey, value); } }
		const string TypeSinistreCodeKey = "TypeSinistreCode";
		/// <summary>
		/// TypeSinistre and TypeSinistreCode are likewise two separate keys.
		/// </summary>
		public static string TypeSinistreCodeSettings { get { return AppSettings.GetValueOrDefault(TypeSinistreCodeKey, string.Empty); } set { AppSettings.AddOrUpdateValue(TypeSinistreCodeKey, value); } }

		// tiers
		const string IsTiersKey = "IsTiers";
		/// <summary>
		/// IsTiers and IsTiersBlesse are plain flags; the Tiers fields below are not cleared when
		/// IsTiers is set to false.
		/// </summary>
		public static bool IsTiersSettings { get { return AppSettings.GetValueOrDefault(IsTiersKey, false); } set { AppSettings.AddOrUpdateValue(IsTiersKey, value); } }
		const string IsTiersBlesseKey = "IsTiersBlesse";
		public static bool IsTiersBlesseSettings { get { return AppSettings.GetValueOrDefault(IsTiersBlesseKey, false); } set { AppSettings.AddOrUpdateValue(IsTiersBlesseKey, value); } }
		const string NomTiersKey = "NomTiers";
		public static string NomTiersSettings { get { return AppSettings.GetValueOrDefault(NomTiersKey, string.Empty); } set { AppSettings.AddOrUpdateValue(NomTiersKey, value); } }
		const string PrenomTiersKey = "PrenomTiers";
		public static string PrenomTiersSettings { get { return AppSettings.GetValueOrDefault(PrenomTiersKey, string.Empty); } set { AppSettings.AddOrUpdateValue(PrenomTiersKey, value); } }
		const string ImmatriculationTiersKey = "ImmatriculationTiers";
		/// <summary>
		/// All Tiers strings default to "" and are removed on reset. NumPoliceAssuranceTiers below
		/// is a separate key from the driver's NumPoliceAssurance.
		/// </summary>
		public static string ImmatriculationTiersSettings { get { return AppSettings.GetValueOrDefault(ImmatriculationTiersKey, string.Empty); } set { AppSettings.AddOrUpdateValue(ImmatriculationTiersKey, value); } }
		const string CampagnieAssuranceKey = "CampagnieAssurance";
		public static string CampagnieAssuranceSettings { get { return AppSettings.GetValueOrDefault(CampagnieAssuranceKey, string.Empty); } set { AppSettings.AddOrUpdateValue(CampagnieAssuranceKey, value); } }
		const string NumPoliceAssuranceTiersKey = "NumPoliceAssuranceTiers";
		public static string NumPoliceAssuranceTiersSettings { get { return AppSettings.GetValueOrDefault(NumPoliceAssuranceTiersKey, string.Empty); } set { AppSettings.AddOrUpdateValue(NumPoliceAssuranceTiersKey, value); } }

		// points d'impact
		const string AvantImpactKey = "AvantImpact";
		/// <summary>
		/// These are nine independent impact flags, all false by default; any combination can be
		/// true at once, since nothing here ties them together.
		/// </summary>
		public static bool AvantImpactSettings { get { return AppSettings.GetValueOrDefault(AvantImpactKey, false); } set { AppSettings.AddOrUpdateValue(AvantImpactKey, value); } }
		const string AvantDroitImpactKey = "AvantDroitImpact";
		public static bool AvantDroitImpactSettings { get { return AppSettings.GetValueOrDefault(AvantDroitImpactKey, false); } set { AppSettings.AddOrUpdateValue(AvantDroitImpactKey, value); } }
		const string AvantGaucheImpactKey = "AvantGaucheImpact";
		public static bool AvantGaucheImpactSettings { get { return AppSettings.GetValueOrDefault(AvantGaucheImpactKey, false); } set { AppSettings.AddOrUpdateValue(AvantGaucheImpactKey, value); } }
		const string CoteDroitImpactKey = "CoteDroitImpact";
		public static bool CoteDroitImpactSettings { get { return AppSettings.GetValueOrDefault(CoteDroitImpactKey, false); } set { AppSettings.AddOrUpdateValue(CoteDroitImpactKey, value); } }
		const string CoteGaucheImpactKey = "CoteGaucheImpact";
		public static bool CoteGaucheImpactSettings { get { return AppSettings.GetValueOrDefault(CoteGaucheImpactKey, false); } set { AppSettings.AddOrUpdateValue(CoteGaucheImpactKey, value); } }
		const string ArriereDroitImpactKey = "ArriereDroitImpact";
		public static bool ArriereDroitImpactSettings { get { return AppSettings.GetValueOrDefault(ArriereDroitImpactKey, false); } set { AppSettings.AddOrUpdateValue(ArriereDroitImpactKey, value); } }
		const string ArriereGaucheImpactKey = "ArriereGaucheImpact";
		public static bool ArriereGaucheImpactSettings { get { return AppSettings.GetValueOrDefault(ArriereGaucheImpactKey, false); } set { AppSettings.AddOrUpdateValue(ArriereGaucheImpactKey, value); } }
		const string ArriereImpactKey = "ArriereImpact";
		public static bool ArriereImpactSettings { get { return AppSettings.GetValueOrDefault(ArriereImpactKey, false); } set { AppSettings.AddOrUpdateValue(ArriereImpactKey, value); } }
		const string IrrecuperableImpactKey = "IrrecuperableImpact";
		/// <summary>
		/// IrrecuperableImpact is one more flag among the nine; setting it neither clears nor sets
		/// the other impact flags.
		/// </summary>
		public static bool IrrecuperableImpactSettings { get { return AppSettings.GetValueOrDefault(IrrecuperableImpactKey, false); } set { AppSettings.AddOrUpdateValue(IrrecuperableImpactKey, value); } }

		// photos, commentaires, réparateur, envoi
		const string Photo1Key = "Photo1";
		/// <summary>
		/// Photos use four fixed slots rather than a list: another photo needs its own key, its own
		/// property and an entry in DeleteDeclarationSettings.
		/// </summary>
		public static string Photo1Settings { get { return AppSettings.GetValueOrDefault(Photo1Key, string.Empty); } set { AppSettings.AddOrUpdateValue(Photo1Key, value); } }
		const string Photo2Key = "Photo2";
		public static string Photo2Settings { get { return AppSettings.GetValueOrDefault(Photo2Key, string.Empty); } set { AppSettings.AddOrUpdateValue(Photo2Key, value); } }
		const string Photo3Key = "Photo3";
		public static string Photo3Settings { get { return AppSettings.GetValueOrDefault(Photo3Key, string.Empty); } set { AppSettings.AddOrUpdateValue(Photo3Key, value); } }
		const string Photo4Key = "Photo4";
		public static string Photo4Settings { get { return AppSettings.GetValueOrDefault(Photo4Key, string.Empty); } set { AppSettings.AddOrUpdateValue(Photo4Key, value); } }
		const string CommentairesKey = "Commentaires";
		/// <summary>
		/// Commentaires and Reparateur are plain strings cleared with the declaration.
		/// </summary>
		public static string CommentairesSettings { get { return AppSettings.GetValueOrDefault(CommentairesKey, string.Empty); } set { AppSettings.AddOrUpdateValue(CommentairesKey, value); } }
		const string ReparateurKey = "Reparateur";
		public static string ReparateurSettings { get { return AppSettings.GetValueOrDefault(ReparateurKey, string.Empty); } set { AppSettings.AddOrUpdateValue(ReparateurKey, value); } }
		const string IdDeclarationSinistreKey = "IdDeclarationSinistre";
		/// <summary>
		/// The only int setting; it reads 0 when nothing is stored, including after
		/// DeleteDeclarationSettings.
		/// </summary>
		public static int IdDeclarationSinistreSettings { get { return AppSettings.GetValueOrDefault(IdDeclarationSinistreKey, 0); } set { AppSettings.AddOrUpdateValue(IdDeclarationSinistreKey, value); } }
		const string DeclarationToSendKey = "DeclarationToSend";
		/// <summary>
		/// False by default and after a reset, like every bool here.
		/// </summary>
		public static bool DeclarationToSendSettings { get { return AppSettings.GetValueOrDefault(DeclarationToSendKey, false); } set { AppSettings.AddOrUpdateValue(DeclarationToSendKey, value); } }

		/// <summary>
		/// Removes the 33 keys from Date through DeclarationToSend, so each of those reads back as
		/// "", false or 0, while the 17 driver, first-connection, contract and vehicle keys stay. A
		/// new declaration setting must be added to this array, or it survives the reset.
		/// </summary>
		public static void DeleteDeclarationSettings()
		{
			foreach (var key in new[] {
				DateKey, HeureKey, DateFormatedKey, HeureFormatedKey, GeolocKey, DescriptionKey, IsBlessesKey, TypeSinistreKey,
				TypeSinistreCodeKey, IsTiersKey, IsTiersBlesseKey, NomTiersKey, PrenomTiersKey, ImmatriculationTiersKey,
				CampagnieAssuranceKey, NumPoliceAssuranceTiersKey, AvantImpactKey, AvantDroitImpactKey, AvantGaucheImpactKey,
				CoteDroitImpactKey, CoteGaucheImpactKey, ArriereDroitImpactKey, ArriereGaucheImpactKey, ArriereImpactKey,
				IrrecuperableImpactKey, Photo1Key, Photo2Key, Photo3Key, Photo4Key, CommentairesKey, ReparateurKey, IdDeclarationSinistreKey,
				DeclarationToSendKey
			})
			{
				// Removing the key, rather than writing a default value, leaves the store without
				// the entry, so the getters fall back to their own defaults.
				AppSettings.Remove(key);
			}
		}
	}
}
