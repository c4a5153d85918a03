/*
 * ServicesHelpers picks the service and map base addresses from a mode string and an optional
 * override URL. Statics holds the header names, fixed identifiers, resource paths and yes/no
 * values used when building requests. The remaining classes are the shapes that RestSharp
 * deserializes responses into, and the impact types that the declaration body serializes. In both
 * address methods brokerUrl takes precedence over mode, and mode is compared exactly, so any
 * unlisted value selects the second address.
 */
using System;

namespace IxraTia
{
    public static class ServicesHelpers
    {


     /// <summary>
     /// The comparison is case-sensitive. "Recette" and "Demo" select the first API host, but only
     /// "Recette" selects the first map address, so "Demo" pairs the first API host with the second
     /// map address.
     /// </summary>
     public static string mode = "Prod";
        // set by the host or a test to point at this machine's broker replacement, e.g. "http://127.0.0.1:5080/"
        public static string brokerUrl = null;

        public static RestSharp.RestClient GetRestClient()
        {
            // A new client is created on every call, with the override used as the base URL
            // exactly as given, so no client state is shared between requests.
            if (brokerUrl != null) { return new RestSharp.RestClient(brokerUrl); }
            if (mode.Equals("Recette") || mode.Equals("Demo"))
            {
                return new RestSharp.RestClient("https://api-rct.broker.example");
            }
            else
            {
                return new RestSharp.RestClient("https://api.broker.example");
            }
        }

        public static string GetEverMapsClient()
        {
            // The path is appended directly to the override, so the override has to end with a
            // slash for the address to be well formed.
            if (brokerUrl != null) { return brokerUrl + "reparateurs/?webview=1"; }
            if (mode.Equals("Recette"))
            {
                return "https://qlf-reparateurs.broker.example/?webview=1";
            }
            else
            {
                return "https://reparateurs.broker.example/?webview=1";
            }
        }

        /// <summary>
        /// Starts with an ampersand because it is appended after the query string that
        /// GetEverMapsClient already ends with.
        /// </summary>
        public static readonly string evrmaps_mode_sinistre_prefix = "&mode=sinistre";
        public static string GetEverMapsForDeclarationClient()
        {
         
            return GetEverMapsClient() + evrmaps_mode_sinistre_prefix;
        }
    }


    public static class Statics
    {
        #region headers
        public static readonly string header_numero_police = "X-Policy-ID";
        public static readonly string header_type_police = "X-Policy-Type";
        public static readonly string header_immatriculation_vehicule = "X-Registration-ID";
        #endregion


        #region typePolice
        public static readonly string type_police_flotte = "A010";
        public static readonly string type_police_mission = "A030";
        #endregion

        #region application
        /// <summary>
        /// These fixed values go into the context of every request built in Services.
        /// </summary>
        public static readonly string application_value = "EAM";
        public static readonly string idUtilisateur_value = "GTEX";
        #endregion

        #region vehicule
        public static readonly string vehicule_ressource = "auto/vehicule";
        public static readonly string vehicule_type_assurance_name = "TypeAssurance";
        public static readonly string vehicule_immatriculation_name = "Immatriculation";
        public static readonly string vehicule_numero_police_name = "NumeroPolice";
        public static readonly string vehicule_application_name = "Application";
        public static readonly string vehicule_idUtilisateur_name = "IdUtilisateur";
        public static readonly string vehicule_dateReference_name = "DateReference";
        #endregion

        #region sinistre
        public static readonly string declaration_ressource = "auto/sinistre";
        public static readonly string declaration_typeUtilisateur_name = "TypeUtilisateur";
        public static readonly string declaration_typeUtilisateur_value = "GST";
        public static readonly string declaration_commentairesInfosBlesses_value = "Existence Blessés";
        public static readonly string declaration_commentairesInfosBlesses_ko_value = "Aucun blessé";
        /// <summary>
        /// These are the yes/no values written into the declaration's presence, damage and
        /// immobilisation flags.
        /// </summary>
        public static readonly string oui_value = "O";
        public static readonly string non_value = "N";
        #endregion

        #region pj
        public static readonly string pj_ressource = "auto/document";
        public static readonly string pj_idDeclarationSinistre_name = "IdDeclarationSinistre";
        #endregion

    }

    #region services
    /// <summary>
    /// Shape of the declaration response. DeserializeAs maps the service's JSON key onto the
    /// differently named property, while the remaining members rely on RestSharp's own name
    /// matching.
    /// </summary>
    public class DeclarationModel
    {

        [RestSharp.Deserializers.DeserializeAs(Name = "CreateDeclarationSinistreResponse")]
        public DeclarationSinistreResponseModel declarationSinistreResponse { get; set; }

        public string result { get; set; }
        public string message { get; set; }
        public int error_code { get; set; }
    }

    public class DeclarationSinistreResponseModel
    {
        [RestSharp.Deserializers.DeserializeAs(Name = "IdDeclarationSinistre")]
        public int idDeclarationSinistre { get; set; }

        [RestSharp.Deserializers.DeserializeAs(Name = "Statut")]
        public StatutModel statut { get; set; }
    }
    /// <summary>
    /// This class has no DeserializeAs attributes, so its members are bound only through
    /// RestSharp's own name matching against the lookup response.
    /// </summary>
    public class VehiculeModel
    {
        public InfoVehiculeModel getInfoVehiculeMobileResponse { get; set; }
        public int error_code { get; set; }
    }

    public class InfoVehiculeModel
    {
        public int IdVehicule { get; set; }
        public int code { get; set; }
        public string commentaire { get; set; }
        public int designationVehiculeTypeCode { get; set; }
        public string IdOrganisation { get; set; }
        public string idContrats { get; set; }

        [RestSharp.Deserializers.DeserializeAs(Name = "Statut")]
        public StatutModel statut { get; set; }
    }

    public class StatutModel
    {
        public bool IsOK { get; set; }
    }

    public class PjModel
    {
        public string result { get; set; }
        public string message { get; set; }
        public int error_code { get; set; }
    }

    /// <summary>
    /// Serialized by JsonConvert inside the declaration body, so ListeChocs comes out as an object
    /// whose Choc array holds CodeLocalisationChoc and CodeImpact pairs.
    /// </summary>
    public class Choc
    {
        public string CodeLocalisationChoc { get; set; }
        public string CodeImpact { get; set; }
    }

    public class ListeChocs
    {
        public System.Collections.Generic.List<Choc> Choc { get; set; }
    }

    public class DesignationVehiculeTypeModel
    {
        public int code { get; set; }
     
    }
  
    #endregion
}
