/*
 * Calls the claims web service through RestSharp in three ways: a vehicle lookup by policy and
 * registration, a claim declaration built entirely from stored Settings values, and a photo upload
 * attached to a declaration. Every call takes its client from ServicesHelpers.GetRestClient, so
 * the base address is chosen there. The async methods wrap RestSharp's callback API in a
 * TaskCompletionSource, whose task completes when the callback runs. The photo upload reads
 * Settings.IdDeclarationSinistreSettings into its query string, so that setting must hold the
 * declaration id before the upload is called.
 */
using System.Threading.Tasks;
using RestSharp;
using System.Net;
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using System.Linq;
using Xamarin.Forms;

namespace IxraTia
{
    public class Services
    {

        //test if we have connection to the web services
        public static bool refreshTokenValid = true;
        /// <summary>
        /// Shared static flags that any code can change; both start as true.
        /// </summary>
        public static bool connected = true;

        //timeouts
        public static int shortTimeOut = 10000;
        /// <summary>
        /// The timeouts are in milliseconds, which is the unit RestSharp's Timeout uses: 10, 20 and
        /// 30 seconds. The vehicle lookup and the photo upload use the 30-second value, and the
        /// declaration post uses the 20-second one.
        /// </summary>
        public static int longTimeOut = 20000;
        public static int tooLongTimeOut = 30000;

        /// <summary>
        /// Runs a request synchronously and maps the outcome by status. Status 0 gives default(T),
        /// which is null for class types. 200 and 400 both return the deserialized body, so a 400
        /// error payload comes back as if it were a success. Any other status throws.
        /// </summary>
        public static T Execute<T>(RestRequest request) where T : new()
        {

            var client = ServicesHelpers.GetRestClient();
            IRestResponse<T> response = client.Execute<T>(request);

            // RestSharp reports status 0 when no HTTP response was received, for example when the
            // connection fails or times out.
            if (response.StatusCode == 0)
            {
                return default(T);
            }
            else if (response.StatusCode == HttpStatusCode.OK || response.StatusCode == HttpStatusCode.BadRequest)
            {

                return response.Data;
            }
            else
            {
                // When RestSharp recorded a transport or deserialization exception, it is wrapped
                // as the inner exception so the cause is kept.
                if (response.ErrorException != null)
                {

                    ApplicationException ex = new ApplicationException("Error retrieving response.  Check inner details for more info.", response.ErrorException);
                    throw ex;
                }


            }

            // Reached for any other status that has no ErrorException. For example, a 500 response
            // throws with the text "InternalServerError", because the enum's ToString returns the
            // member name.
            throw new Exception(string.Format("The request returned with HTTP status code {0}", response.StatusCode.ToString()));
        }

        // allows us to execute the request async
        public static Task<T> ExecuteAsync<T>(RestRequest request) where T : new()
        {
            var client = ServicesHelpers.GetRestClient();
            var tcs = new TaskCompletionSource<T>();
            // The callback always sets response.Data, whatever the status, so this task never
            // faults. A failed call simply completes with whatever Data holds.
            client.ExecuteAsync<T>(request, response => tcs.SetResult(response.Data));
            return tcs.Task;
        }

        /// <summary>
        /// Builds a GET on the vehicle resource. The policy number, the policy type and, when
        /// given, the registration are sent both as headers and as request parameters, along with
        /// the fixed application and user ids and today's date.
        /// </summary>
        public static Task<VehiculeModel> GetAsyncVehicule(string typePoliceAssurance, string immatriculation, string numeroPolice)
        {
            var request = new RestRequest(Method.GET);

          

            request.Timeout = tooLongTimeOut;

            // Construct the ressource URI 
            request.Resource = Statics.vehicule_ressource;


            // Add the headers
            request.AddHeader(Statics.header_numero_police, numeroPolice);
            request.AddHeader(Statics.header_type_police, typePoliceAssurance);

            // The test skips only the empty string; a null immatriculation is not equal to
            // String.Empty and passes it, both here and in the parameter check below.
            if (immatriculation != String.Empty)
            {
                request.AddHeader(Statics.header_immatriculation_vehicule, immatriculation);
            }

            // Add the parameters
            request.AddParameter(Statics.vehicule_application_name, Statics.application_value);
            request.AddParameter(Statics.vehicule_idUtilisateur_name, Statics.idUtilisateur_value);
            // The reference date comes from the device's local clock, formatted as a four-digit
            // year, month and day separated by dashes. For a GET, RestSharp sends these parameters
            // in the query string.
            request.AddParameter(Statics.vehicule_dateReference_name, System.DateTime.Now.ToString("yyyy-MM-dd"));


            request.AddParameter(Statics.vehicule_type_assurance_name, typePoliceAssurance);

            if (immatriculation != String.Empty)
            {
                request.AddParameter(Statics.vehicule_immatriculation_name,immatriculation);
            }

            request.AddParameter(Statics.vehicule_numero_police_name, numeroPolice);

            var client = ServicesHelpers.GetRestClient();
            var tcs = new TaskCompletionSource<VehiculeModel>();
            // Same completion rule as ExecuteAsync: the task never faults, and on failure it gets
            // whatever Data holds.
            client.ExecuteAsync<VehiculeModel>(request, response => tcs.SetResult(response.Data));
            return tcs.Task;
        }


        //Déclaration Sinistre
        public static Task<DeclarationModel> PostAsyncDeclaration()
        {
            // Posts the declaration body built from Settings. Unlike ExecuteAsync, a status of 0
            // completes the task with null, so callers can tell a connection failure apart from a
            // server reply; any other status yields the deserialized body.
            var request = createDemandeRequest();

            var client = ServicesHelpers.GetRestClient();
            var tcs = new TaskCompletionSource<DeclarationModel>();
            client.ExecuteAsync<DeclarationModel>(request, response => {
                    if (response.StatusCode == 0)
                    {
                        // error on connection
					        tcs.SetResult(null);

                        } else {
                             tcs.SetResult(response.Data);
                        }
                }
            );
            return tcs.Task;
        }
        /// <summary>
        /// Builds the declaration POST from Settings alone. The body is a set of nested
        /// string-keyed dictionaries holding the request context, declarant, claim, vehicle,
        /// driver, injured persons and damage, plus a repairer section when one is stored. It is
        /// serialized with Newtonsoft.Json at the end. Nothing here validates the values, so
        /// Settings must be filled before this is called.
        /// </summary>
        private static RestRequest createDemandeRequest() {

            var request = new RestRequest(Method.POST);

            // Construct the ressource URI 
            request.Resource = Statics.declaration_ressource;

            request.Timeout = longTimeOut;

            // Add the headers
            request.AddHeader(Statics.header_numero_police, Settings.NumPoliceAssuranceSettings);
            request.AddHeader(Statics.header_type_police, Settings.TypePoliceAssuranceSettings);
            request.AddHeader(Statics.header_immatriculation_vehicule, Settings.ImmatriculationSettings);



            // Add the JSON Object
            var codeTrajetValue = "PRO";
            // The trip usage code is "PRO" by default and "PRIVE" when CouvertSettings is true.
            if (Settings.CouvertSettings) { codeTrajetValue = "PRIVE"; }

            var chocsModel = new List<Choc>();
            var listChocs = new ListeChocs();

            // An unrecoverable vehicle is sent as a single impact with location "I" and code
            // "PRC", and the individual area flags are ignored.
            if (Settings.IrrecuperableImpactSettings)
            {
                chocsModel.Add(new Choc { CodeLocalisationChoc = "I", CodeImpact = "PRC" });
            }
            else
            {
                // Otherwise each selected area adds one impact coded "SCD", always in this fixed
                // order, from front through the sides to the rear.
                if (Settings.AvantImpactSettings) { chocsModel.Add(new Choc { CodeLocalisationChoc = "AV", CodeImpact = "SCD" }); }
                if (Settings.AvantDroitImpactSettings) { chocsModel.Add(new Choc { CodeLocalisationChoc = "AVD", CodeImpact = "SCD" }); }
                if (Settings.AvantGaucheImpactSettings) { chocsModel.Add(new Choc { CodeLocalisationChoc = "AVG", CodeImpact = "SCD" }); }
                if (Settings.CoteDroitImpactSettings) { chocsModel.Add(new Choc { CodeLocalisationChoc = "D", CodeImpact = "SCD" }); }
                if (Settings.CoteGaucheImpactSettings) { chocsModel.Add(new Choc { CodeLocalisationChoc = "G", CodeImpact = "SCD" }); }
                if (Settings.ArriereDroitImpactSettings) { chocsModel.Add(new Choc { CodeLocalisationChoc = "ARD", CodeImpact = "SCD" }); }
                if (Settings.ArriereGaucheImpactSettings) { chocsModel.Add(new Choc { CodeLocalisationChoc = "ARG", CodeImpact = "SCD" }); }
                if (Settings.ArriereImpactSettings) { chocsModel.Add(new Choc { CodeLocalisationChoc = "AR", CodeImpact = "SCD" }); }

                // set first Imp as principal
                if (chocsModel.Count > 0) { chocsModel.ElementAt(0).CodeImpact = "PRC"; }
            }

            // Example: with front-right and rear selected, the list is AVD then AR; AVD is
            // switched to "PRC" and AR stays "SCD". If no area flag is set, the Choc list is sent
            // empty.
            listChocs.Choc = chocsModel;

            // Third-party presence becomes "O" only when IsTiersSettings is true. Immobilised
            // becomes "O" only for an unrecoverable vehicle, so both default to "N".
            var presenceTiersValue = Statics.non_value;
            if (Settings.IsTiersSettings) { presenceTiersValue = Statics.oui_value; }

            var immobiliseValue = Statics.non_value;
            if (Settings.IrrecuperableImpactSettings) { immobiliseValue = Statics.oui_value; }

            //Contexte
            Dictionary<string, Dictionary<string, dynamic>> bodyJson = new Dictionary<string, Dictionary<string, dynamic>>();

            Dictionary<string, dynamic> contexteModel = new Dictionary<string, dynamic>();
            contexteModel.Add("Application", Statics.application_value);
            contexteModel.Add("IdUtilisateur", Statics.idUtilisateur_value);
            contexteModel.Add("TypeUtilisateur", Statics.declaration_typeUtilisateur_value);
            // The context's DateReference reuses the claim's formatted occurrence date, not the
            // current date that the vehicle lookup sends.
            contexteModel.Add("DateReference", Settings.DateFormatedSettings);

            bodyJson.Add("ContexteRequete", contexteModel);

            //Declarant
            Dictionary<string, dynamic> declarantModel = new Dictionary<string, dynamic>();
            declarantModel.Add("Nom", Settings.NomSettings);
            declarantModel.Add("Prenom", Settings.PrenomSettings);
            declarantModel.Add("Telephone", Settings.TelephoneSettings);
            // Email is left out when it is the empty string. The driver section below applies the
            // same rule and repeats the declarant's name, first name and phone.
            if (Settings.EmailSettings != string.Empty)
            {
                declarantModel.Add("Email", Settings.EmailSettings);
            }

            bodyJson.Add("InfoDeclarant", declarantModel);


            //Sinistre
            Dictionary<string, dynamic> sinistreModel = new Dictionary<string, dynamic>();
            sinistreModel.Add("CodeNatureSinistre", Settings.TypeSinistreCodeSettings);
            sinistreModel.Add("DateSurvenance", Settings.DateFormatedSettings);
            sinistreModel.Add("HeureSurvenance", Settings.HeureFormatedSettings);
            sinistreModel.Add("Lieu", Settings.GeolocSettings);
            // The country code is always "FRA".
            sinistreModel.Add("CodePays", "FRA");
            sinistreModel.Add("Circonstances", Settings.DescriptionSettings);
            sinistreModel.Add("PresenceTiers", presenceTiersValue);

            bodyJson.Add("InfoSinistre", sinistreModel);

            //Vehicule
            Dictionary<string, dynamic> identifiantsModel = new Dictionary<string, dynamic>();
            identifiantsModel.Add("IdVehicule", Settings.IdVehiculeSettings);
            identifiantsModel.Add("Immatriculation", Settings.ImmatriculationSettings);

            Dictionary<string, dynamic> typeVehiculeModel = new Dictionary<string, dynamic>();
            typeVehiculeModel.Add("Code", Settings.CodeTypeVehiculeSettings);

            Dictionary<string, dynamic> organisationModel = new Dictionary<string, dynamic>();
            organisationModel.Add("IdOrganisation", Settings.IdOrganisationSettings);

            Dictionary<string, dynamic> contratModel = new Dictionary<string, dynamic>();
            contratModel.Add("IdContrat", Settings.IdContratSettings);
            
            Dictionary<string, dynamic> infoVehiculeModel = new Dictionary<string, dynamic>();
            infoVehiculeModel.Add("Identifiants", identifiantsModel);
            infoVehiculeModel.Add("TypeVehicule", typeVehiculeModel);
            infoVehiculeModel.Add("Organisation", organisationModel);
            // ListeContrats holds a single dictionary with IdContrat, not an array.
            infoVehiculeModel.Add("ListeContrats", contratModel);


            // VehiculeType is added only when a designation code is stored.
            if (Settings.DesignationVehiculeTypeCodeSettings != string.Empty ){
                Dictionary<string, dynamic> designationModel = new Dictionary<string, dynamic>();
                designationModel.Add("Code", Settings.DesignationVehiculeTypeCodeSettings);
                infoVehiculeModel.Add("VehiculeType", designationModel);
            }


            bodyJson.Add("InfoVehicule", infoVehiculeModel);

            //Conducteur
            Dictionary<string, dynamic> InfoConducteurModel = new Dictionary<string, dynamic>();
            InfoConducteurModel.Add("Nom", Settings.NomSettings);
            InfoConducteurModel.Add("Prenom", Settings.PrenomSettings);
            InfoConducteurModel.Add("Telephone", Settings.TelephoneSettings);

            if (Settings.EmailSettings != string.Empty)
            {
                InfoConducteurModel.Add("Email", Settings.EmailSettings);
            }

            Dictionary<string, dynamic> TrajetModel = new Dictionary<string, dynamic>();
            TrajetModel.Add("Code", codeTrajetValue);

            Dictionary<string, dynamic> InfoPersonneModel = new Dictionary<string, dynamic>();
            // The driver section nests the person data under InfoPersonne, next to the
            // UsageVehicule code chosen above.
            InfoPersonneModel.Add("InfoPersonne", InfoConducteurModel);
            InfoPersonneModel.Add("UsageVehicule", TrajetModel);

            bodyJson.Add("InfoConducteur", InfoPersonneModel);

            //blesses
            Dictionary<string, dynamic> InfoBlessesModel = new Dictionary<string, dynamic>();

            // The injured-persons section carries only a fixed comment, chosen by
            // IsBlessesSettings.
            if (Settings.IsBlessesSettings)
            {
                InfoBlessesModel.Add("Commentaires", Statics.declaration_commentairesInfosBlesses_value);
            }
            else
            {
                InfoBlessesModel.Add("Commentaires", Statics.declaration_commentairesInfosBlesses_ko_value);
            }


            bodyJson.Add("InfoBlesses", InfoBlessesModel);



            //choc
           
            Dictionary<string, dynamic> InfoDommagesModel = new Dictionary<string, dynamic>();
            // The damage section always declares the insured vehicle damaged ("O") and adds the
            // impacts list. Impact comments are added only when they are not empty.
            InfoDommagesModel.Add("VehiculeAssureEndommage", Statics.oui_value);
            InfoDommagesModel.Add("VehiculeAssureImmobilise", immobiliseValue);
            InfoDommagesModel.Add("ListeChocs", listChocs);
            if ( Settings.CommentairesSettings != string.Empty)
            {
                InfoDommagesModel.Add("CommentairesChocs", Settings.CommentairesSettings);
            }

            bodyJson.Add("InfoDommages", InfoDommagesModel);

            // The repairer section is added only when a repairer id is stored.
            if (Settings.ReparateurSettings != string.Empty)
            {
                Dictionary<string, dynamic> reparationModel = new Dictionary<string, dynamic>();
                reparationModel.Add("IdReparateur", Settings.ReparateurSettings);
                bodyJson.Add("InfoReparateur", reparationModel);
            }



            // AddJsonBody creates the body parameter first. That parameter is then found, removed,
            // given the JsonConvert string and added back. This way the dictionaries, their
            // dynamic values and the Choc objects are serialized by Newtonsoft.Json, while the
            // parameter keeps its other settings. First cannot fail here because AddJsonBody has
            // just added a body parameter.
            request.AddJsonBody(bodyJson);
            var bodyParam = request.Parameters.First(p => p.Type == ParameterType.RequestBody);
            request.Parameters.Remove(bodyParam);
            bodyParam.Value = JsonConvert.SerializeObject(bodyJson);

            request.Parameters.Add(bodyParam);
            return request;
        }






        //Déclaration Sinistre Photos
        public static Task<PjModel> PostAsyncDeclarationPj(List<string> images)
        {
            // Uses the same completion rule as the declaration post: null on status 0, otherwise
            // the deserialized body.
            var request = createDeclarationPj(images);

            var client = ServicesHelpers.GetRestClient();
            var tcs = new TaskCompletionSource<PjModel>();
            client.ExecuteAsync<PjModel>(request, response => {
                if (response.StatusCode == 0)
                {
                    // error on connection
					tcs.SetResult(null);

                } else {
                    tcs.SetResult(response.Data);
                }
            }
        );
            return tcs.Task;
        }


        /// <summary>
        /// Builds a multipart POST to the document resource. The context values and the declaration
        /// id go into the query string, the policy and registration go into headers, and each image
        /// becomes a file part named file0, file1 and so on, following the list order.
        /// </summary>
        private static RestRequest createDeclarationPj(List<string> images)
        {

            var request = new RestRequest(Method.POST);

            // Construct the ressource URI 
            request.Resource = Statics.pj_ressource 
                + "?Application=" + Statics.application_value
                + "&IdUtilisateur=" + Statics.idUtilisateur_value
                + "&TypeUtilisateur=" + Statics.declaration_typeUtilisateur_value
                + "&DateReference=" + Settings.DateFormatedSettings
                + "&IdDeclarationSinistre=" + Settings.IdDeclarationSinistreSettings;

            request.Timeout = tooLongTimeOut;

            // Add the headers
            request.AddHeader(Statics.header_numero_police, Settings.NumPoliceAssuranceSettings);
            request.AddHeader(Statics.header_type_police, Settings.TypePoliceAssuranceSettings);
            request.AddHeader(Statics.header_immatriculation_vehicule, Settings.ImmatriculationSettings);

            // The resizer is fetched from DependencyService as its global instance on each pass.
            // Each image is resized into a sibling path, and the copy is attached only if a file
            // exists at that path afterwards; otherwise the original is attached.
            for(int index = 0; index < images.Count; index++) {
                IImageResizer resizer = DependencyService.Get<IImageResizer>(DependencyFetchTarget.GlobalInstance);
                string imagePath = images[index];
                // Reduce image size before uploading
                int position = imagePath.LastIndexOf(".", StringComparison.CurrentCulture);
                // "im" goes in one character before the last dot. For "/p/photo.jpg" the dot is at
                // index 8, so the insert is at 7, giving "/p/photimo.jpg". A path whose last dot
                // is missing or first makes the index negative, and Insert then throws.
                string imageResizedPath = imagePath.Insert(position - 1, "im");
                resizer.ResizeImage(imagePath, imageResizedPath, 400, 400);

                if (System.IO.File.Exists(imageResizedPath))
                {
                    request.AddFile(string.Format("file{0}", index), imageResizedPath);
                }else{
                    request.AddFile(string.Format("file{0}", index), imagePath);
                }

                            
             }

            return request;
        }


    }
}
