/*
 * Holds the app's user-facing French text as static readonly fields, grouped by screen through
 * name prefixes, plus two parallel arrays that pair claim-type labels with codes. Nothing here has
 * behavior: readers use the fields directly, so renaming a field means updating every reader,
 * while changing a value only changes what is displayed. The fields are initialized in declaration
 * order the first time the class is used. Because they are readonly rather than const, callers
 * read their values at run time instead of having them copied in at compile time.
 */
using System;

namespace IxraTia
{
	public static class Strings
	{
		public static readonly string vide = string.Empty;
		/// <summary>
		/// Generic button and dialog labels that are shared across screens rather than tied to any
		/// one page.
		/// </summary>
		public static readonly string ok = "OK";
		public static readonly string annuler = "Annuler";
		public static readonly string retour = "Retour";
		/// <summary>
		/// Ends with a space so a field name can follow it, and champs_vide_ou both starts and ends
		/// with a space, so champs_vide + "Nom" + champs_vide_ou + "Email" reads "Veuillez remplir
		/// le champ Nom ou le champs Email".
		/// </summary>
		public static readonly string champs_vide = "Veuillez remplir le champ ";
		public static readonly string champs_vide_ou = " ou le champs ";
		/// <summary>
		/// Title and body of the generic missing-fields alert, kept as two fields so each can be
		/// passed separately.
		/// </summary>
		public static readonly string champs_vides_titre = "Erreur de saisie";
		public static readonly string champs_vides_desc = "Veuillez remplir tous les champs obligatoires";
		/// <summary>
		/// Generic failure messages, one for a form that is invalid and one for a server connection
		/// that failed.
		/// </summary>
		public static readonly string formulaire_non_valide_alert = "Le formulaire n'est pas valide";
		public static readonly string connection_non_valide_alert = "La connexion au serveur a échoué";

		/// <summary>
		/// Texts for the first-connection form: title, field labels, sample placeholders, help
		/// pop-ups and validation errors.
		/// </summary>
		public static readonly string prem_title = "Première Connexion";
		public static readonly string prem_subtitle = "Mes informations";
		public static readonly string prem_nom_label = "Nom du conducteur";
		public static readonly string prem_prenom_label = "Prénom du conducteur";
		public static readonly string prem_tel_label = "Téléphone professionnel";
		public static readonly string prem_email_label = "Adresse email professionnelle";
		public static readonly string prem_societe_label = "Société";
		public static readonly string prem_couverture_label = "Véhicule utilisé couvert par une police mission";
		public static readonly string prem_assurance_label = "Numéro de police d'assurance";
		/// <summary>
		/// The placeholders only show a sample format; this class supplies wording and does not
		/// check any input against it.
		/// </summary>
		public static readonly string prem_assurance_placeholder = "Ex : 0123456AB";
		public static readonly string prem_immatriculation_label = "Immatriculation du véhicule";
		public static readonly string prem_imat_placeholder = "Ex : AB-13-CD";
		public static readonly string prem_valider_boutton = "Valider mon inscription";
		/// <summary>
		/// Each help pop-up is a _titre and _contenu pair, so adding a pop-up needs both halves.
		/// </summary>
		public static readonly string prem_popup_no_email_titre = "Adresse email non saisie";
		public static readonly string prem_popup_no_email_contenu = "Vous ne pourrez pas recevoir une copie de votre déclaration.";
		public static readonly string prem_popup_police_mission_titre = "Numéro de police d'assurance";
		public static readonly string prem_popup_police_mission_contenu = "Cette information se situe sur la vignette de votre véhicule.";
		public static readonly string prem_popup_couverture_titre = "Police mission";
		public static readonly string prem_popup_couverture_contenu = "Si vous utilisez votre véhicule personnel lors de vos déplacements professionnels, veuillez activer ce bouton.";
		/// <summary>
		/// Error messages for a rejected phone number, email, policy number or registration; this
		/// class only provides the wording.
		/// </summary>
		public static readonly string prem_tel_ko = "Le numéro de téléphone saisi est invalide";
		public static readonly string prem_email_ko = "L'adresse email saisie est invalide";
		public static readonly string prem_assurance_ko = "Le numero de la police d'assurance saisie est invalide";
		public static readonly string prem_immatriculation_ko = "L'immatriculation du véhicule saisie est invalide";


		/// <summary>
		/// Home screen texts. The captions in MenuListData are separate literals, so editing these
		/// labels does not rename the menu entries; home_localiser_label already differs from the
		/// menu's "Trouver un réparateur agréé".
		/// </summary>
		public static readonly string home_title = "Accueil";
		public static readonly string home_subtitle1 = "Bonjour";
		public static readonly string home_subtitle2 = "En quoi puis-je vous aider ?";
		public static readonly string home_declarer_label = "Déclarer un sinistre";
		public static readonly string home_localiser_label = "Localiser un réparateur agréé";
		public static readonly string home_quefaire_label = "Que faire en cas de sinistre ?";
		public static readonly string home_numeros_label = "Numéros d'appel d'urgence";
		/// <summary>
		/// A short prompt followed by an upper-case call to action for the assistance block.
		/// </summary>
		public static readonly string assistance_label = "Véhicule immobilisé ?";
		public static readonly string assistance_suite_label = "CONTACTER L'ASSISTANCE";

		/// <summary>
		/// Shared title for the claim flow; each step below has its own subtitle.
		/// </summary>
		public static readonly string decla_title = "Déclarer un sinistre";
		public static readonly string decla_prem_subtitle = "Mes informations";
		/// <summary>
		/// Each step has its own "Etape suivante" field, so one step's button can be relabeled
		/// without changing the others.
		/// </summary>
		public static readonly string decla_prem_button = "Etape suivante";

		public static readonly string decla_sec_subtitle = "Informations sur le sinistre";
		public static readonly string decla_sec_button = "Etape suivante";
		/// <summary>
		/// Labels and placeholders for the step that asks about the incident: date, time, third
		/// party, place, description and injuries.
		/// </summary>
		public static readonly string decla_sec_date_label = "Date du sinistre";
		public static readonly string decla_sec_heure_label = "Heure du sinistre";
		public static readonly string decla_sec_tiers_label = "Un tiers est-il impliqué dans le sinistre ?";
		public static readonly string decla_sec_geoloc_label = "Lieu du sinistre";
		public static readonly string decla_sec_geoloc_placeHolder = "Numéro, voie, code postal, ville";
		public static readonly string decla_sec_descrip_label = "Description détaillée du sinistre";
		public static readonly string decla_sec_descrip_placeHolder = "Détaillez le sinistre : condition de l'accident, direction de véhicule, signalisation, etc... ";
		public static readonly string decla_sec_blesses_label = "Des blessés parmi les passagers ?";
		public static readonly string decla_sec_blesses_tiers_label = "Des blessés parmi les tiers ?";

		/// <summary>
		/// Display names for the claim-type picker. Entry i here pairs with entry i of
		/// decla_sec_types_sinistre_codes, so both arrays must keep the same length (eight) and the
		/// same order; for example, index 2 is "Incendie" and its code is "72A".
		/// </summary>
		public static readonly string[] decla_sec_types_sinistre = {
			"Bris de glace",
			"Choc contre élément fixe, propriétaire non identifié",
			"Incendie",
			"Stationnement sans tiers",
			"Tentative de vol",
			"Vol",
			"Vandalisme",
			"Catastrophe naturelle"
		};

		/// <summary>
		/// Each code belongs to the label at the same index. Inserting, removing or reordering an
		/// entry in only one array silently pairs every later label with the wrong code.
		/// </summary>
		public static readonly string[] decla_sec_types_sinistre_codes = {
			"65A", //"Bris de glace",
			"60X", //"Choc contre élément fixe, propriétaire non identifié",
			"72A", //"Incendie",
			"40X", //"Stationnement sans tiers",
			"03A", //"Tentative de vol",
			"01A", //"Vol",
			"69A", //"Vandalisme",
			"74A"  //"Catastrophe naturelle"
		};
		/// <summary>
		/// Field labels for the third-party driver, its vehicle and its insurer, plus that form's
		/// next-step button.
		/// </summary>
		public static readonly string decla_sec_tiers_nom = "Nom du conducteur tiers";
		public static readonly string decla_sec_tiers_prenom = "Prénom du conducteur tiers";
		public static readonly string decla_sec_tiers_immat = "Immatriculation du véhicule tiers";
		public static readonly string decla_sec_tiers_campagnie = "Compagnie d'assurance du tiers ";
		public static readonly string decla_sec_tiers_num_police = "Numéro de police d'assurance du tiers";
		public static readonly string decla_sec_tiers_bouton = "Etape suivante";
		/// <summary>
		/// Field label and picker title for the claim-type choice backed by the two arrays above.
		/// </summary>
		public static readonly string decla_sec_types_sinistre_label = "Type de sinistre";
		public static readonly string decla_sec_types_sinistre_picker_title = "Sélectionner un type de sinistre";

		/// <summary>
		/// Texts for the step where the damage is described: impact points, photos and comments.
		/// </summary>
		public static readonly string decla_trois_subtitle = "Description du sinistre";
		public static readonly string decla_trois_impact_label = "Points d'impact de votre véhicule";
		/// <summary>
		/// The impact button text comes in two parts: this string, or
		/// decla_trois_impact_bouton_modifier in its place, followed by
		/// decla_trois_impact_bouton_suite. Neither part contains a separating space.
		/// </summary>
		public static readonly string decla_trois_impact_bouton = "RENSEIGNEZ VOS";
		public static readonly string decla_trois_impact_bouton_modifier = "MODIFIER VOS";
		public static readonly string decla_trois_impact_bouton_suite = "POINTS D'IMPACT";
		public static readonly string decla_trois_photos_label = "Photos du sinistre";
		public static readonly string decla_trois_commentaires_label = "Commentaires";
		public static readonly string decla_trois_commentaires_placeholder = "Vous pouvez saisir ici des commentaires complémentaires...";
		public static readonly string decla_trois_boutton = "Etape suivante";
		public static readonly string decla_trois_photos_popup_titre = "Photos du sinistre";
		/// <summary>
		/// The four-photo limit exists only in this text; nothing in this class enforces it, so
		/// changing the real limit means editing this sentence too.
		/// </summary>
		public static readonly string decla_trois_photos_popup_descr = "Vous pouvez renseigner jusqu'à 4 photos. Attention au droit à l'image, ne pas prendre de photos des personnes.";

		/// <summary>
		/// Alert asking the user to choose a vehicle type before entering impact points.
		/// </summary>
		public static readonly string decla_trois_points_impact_ko_alert_title = "Points d'impact";
		public static readonly string decla_trois_points_impact_ko_alert_desc = "Veuillez selectionner un type de vehicule avant de saisir les points d'impact";

		/// <summary>
		/// Texts for the step where a repair shop is chosen; the alert body is a yes/no question,
		/// so it needs a dialog with two answers.
		/// </summary>
		public static readonly string decla_quat_subtitle = "Choix d'un réparateur agréé";
		public static readonly string decla_quat_switcher_libelle = "Je veux choisir dès maintenant un réparateur agréé IxraTia";
		public static readonly string decla_quat_selection_reparateur_ko_alert_title = "Sélection du réparateur";
		public static readonly string decla_quat_selection_reparateur_ko_alert_desc = "Vous n'avez sélectionné aucun réparateur. Souhaitez-vous passer à l'étape suivante ?";

		/// <summary>
		/// Headings for the summary step that repeats the data entered.
		/// </summary>
		public static readonly string decla_cinq_subtitle = "Récapitulatif des infos saisies";
		public static readonly string decla_cinq_informations_assure_label = "Vos Informations";
		public static readonly string decla_cinq_informations_sinistre_label = "Informations sur le sinistre";

		/// <summary>
		/// Instructions for the impact-point screen; the limit of three points and the order rule
		/// are stated only in this text.
		/// </summary>
		public static readonly string vehi_subtitle = "Renseignez vos points d'impact";
		public static readonly string vehi_selection_label1 = "Sélectionnez les points d'impact de votre véhicule en activant les ronds correspondants dans l'ordre des impacts (3 max)";
		public static readonly string vehi_selection_label2 = "Désélectionnez un point pour le supprimer.";
		public static readonly string vehi_boutton_label = "Valider ces points d'impact";

		/// <summary>
		/// Confirmation screen shown after the claim is sent, with a button back to the home page.
		/// </summary>
		public static readonly string decla_last_title = "Confirmation d'envoi";
		public static readonly string decla_last_texte1 = "Nous vous confirmons que votre déclaration de sinistre a bien été envoyée.";
		public static readonly string decla_last_texte2 = "Veuillez noter que cette déclaration ne remplace en aucun cas le constat amiable.";
		public static readonly string decla_last_boutton = "Revenir à la page d'accueil";

		/// <summary>
		/// Labels pair with numbers by item suffix: item1 SAMU is 15, item2 POLICE SECOURS is 17
		/// and item3 POMPIERS is 18. Numbers are kept as text because they are not used for
		/// arithmetic.
		/// </summary>
		public static readonly string num_title = "Numéros d'appel d'urgence";
		public static readonly string num_item1_libelle = "SAMU";
		public static readonly string num_item2_libelle = "POLICE SECOURS";
		public static readonly string num_item3_libelle = "POMPIERS";
		public static readonly string num_item1_numero = "15";
		public static readonly string num_item2_numero = "17";
		public static readonly string num_item3_numero = "18";

		/// <summary>
		/// The four questions listed on the guidance screen.
		/// </summary>
		public static readonly string quefaire_title = "Que faire en cas de sinistre ?";
		public static readonly string quefaire_item1 = "Que faire en cas d'accident de la circulation ?";
		public static readonly string quefaire_item2 = "Comment remplir le constat amiable ?";
		public static readonly string quefaire_item3 = "Que faire en cas de blessures ?";
		public static readonly string quefaire_item4 = "Que faire en cas de vol ?";

		/// <summary>
		/// Account screen texts; MenuPage writes its own "Mon compte" literal rather than reading
		/// compte_title.
		/// </summary>
		public static readonly string compte_title = "Mon compte";
		public static readonly string compte_subtitle = "Modifier mes informations";
		public static readonly string compte_boutton = "VALIDER";

		/// <summary>
		/// Privacy page, laid out as three sections that each pair a title with its contenu text.
		/// </summary>
		public static readonly string protect_title = "Protection des données personnelles";
		public static readonly string protect_title1 = "Traitement de vos données";
		/// <summary>
		/// Paragraphs are split by \n\n inside one string, so the label that shows it must allow
		/// several lines; this text uses the typographic apostrophe (’), whereas most other fields
		/// use '.
		/// </summary>
		public static readonly string protect_contenu1 = "Dans le cadre de l’utilisation de cette application mobile, des données personnelles vous concernant sont collectées et traitées par IxraTia pour la gestion et l’exécution des contrats d’assurance.\n\nLes informations renseignées lors de votre première connexion sont utilisées plus précisément pour vous identifier et affecter votre profil à un contrat d’assurance géré par IxraTia. Celles recueillies lors d’un sinistre sont utilisées aux fins de gestion dudit sinistre.\n\nSeuls les champs marqués d’un astérisque (*) sont obligatoires. Le défaut de réponse à l’un de ces champs rendra impossible la prise en compte par IxraTia du ou des sinistres déclarés via cette application mobile.\n\nLes informations collectées et traitées dans le cadre de la gestion des sinistres sont susceptibles d’être transmises à l’assureur concerné ainsi qu’à votre employeur.\n\nLe transfert des données recueillies vers notre serveur est dûment sécurisé. IxraTia met en œuvre toutes les mesures nécessaires pour garantir l’intégrité et la confidentialité de vos données.\n\nNous attirons cependant votre attention sur le fait que certaines informations sont sauvegardées dans votre téléphone. Nous vous encourageons par conséquent à sécuriser l’accès à votre téléphone par mot de passe ou tout moyen équivalent, afin que vos données stockées ne soient pas accessibles par un tiers non autorisé.";
		public static readonly string protect_title2 = "Géolocalisation";
		public static readonly string protect_contenu2 = "Lors du téléchargement ou de la première utilisation de l’application, vous avez fait le choix d’accepter ou de refuser l’utilisation par l’application de la fonctionnalité GPS de votre téléphone, aux fins de vous géolocaliser. Vous pouvez à tout moment revenir sur votre décision en modifiant les paramètres de votre téléphone, lesquels vous permettent en effet de gérer les autorisations de vos applications mobiles.\n\nSi vous refusez l’utilisation de la fonctionnalité GPS de votre téléphone par l’application mobile, vous pouvez malgré tout utiliser les services proposés, en renseignant manuellement la localisation souhaitée.\n\nLes coordonnées GPS récupérées à partir de votre téléphone sont utilisées uniquement pour récupérer les points d'intérêts (localisation des réparateurs ou du sinistre) et afficher un pictogramme sur la carte représentant votre position. Elles ne sont pas conservées au-delà de cette utilisation.";
		public static readonly string protect_title3 = "Vos droits";
		public static readonly string protect_contenu3 = "Conformément à la loi « informatique et libertés » du 6 janvier 1978 modifiée, vous bénéficiez d’un droit d’accès et de rectification à l’ensemble des données personnelles vous concernant, que vous pouvez exercer en vous adressant à\u00A0informatique.libertes@ixratia.com. Vous pouvez également, pour des motifs légitimes, vous opposer au traitement mis en œuvre, en vous adressant à cette même adresse mail.";	
	}
}
