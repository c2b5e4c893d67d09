CREATE TABLE `anesthesia` (
  `id` INT NOT NULL AUTO_INCREMENT,
  `description` VARCHAR(255) NOT NULL DEFAULT '',
  PRIMARY KEY (`id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `appointment_books` (
  `id` INT NOT NULL AUTO_INCREMENT,
  `user_id` INT NOT NULL,
  `name` VARCHAR(255) NOT NULL DEFAULT '',
  `time_scale` INT NOT NULL DEFAULT 15,
  `active` TINYINT(1) NOT NULL DEFAULT 1,
  `visible` TINYINT(1) NOT NULL DEFAULT 1,
  PRIMARY KEY (`id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `appointment_categories` (
  `id` INT NOT NULL AUTO_INCREMENT,
  `description` VARCHAR(255) NOT NULL DEFAULT '',
  `color` VARCHAR(16) NOT NULL DEFAULT '#FFFFFF',
  `default` TINYINT(1) NOT NULL DEFAULT 0,
  `duration` INT NOT NULL DEFAULT 15,
  `active` TINYINT(1) NOT NULL DEFAULT 1,
  PRIMARY KEY (`id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `appointment_reservations` (
  `id` INT NOT NULL AUTO_INCREMENT,
  `appointment_book_id` INT NOT NULL,
  `patient_id` INT NOT NULL,
  `appointment_category_id` INT NULL DEFAULT NULL,
  `note` TEXT NOT NULL DEFAULT '',
  PRIMARY KEY (`id`),
  UNIQUE KEY `book_patient` (`appointment_book_id`, `patient_id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `appointments` (
  `id` INT NOT NULL AUTO_INCREMENT,
  `appointment_book_id` INT NOT NULL,
  `appointment_category_id` INT NULL DEFAULT NULL,
  `patient_id` INT NULL DEFAULT NULL,
  `user_id` INT NOT NULL,
  `type` INT NOT NULL DEFAULT 0,
  `date` DATE NOT NULL,
  `start` INT NOT NULL DEFAULT 0,
  `duration` INT NOT NULL DEFAULT 0,
  `notes` TEXT NOT NULL DEFAULT '',
  `status` INT NOT NULL DEFAULT 0,
  `reminder_date` DATETIME NULL DEFAULT NULL,
  `online_bookable` TINYINT(1) NOT NULL DEFAULT 0,
  `online_ref` VARCHAR(64) NULL DEFAULT NULL,
  PRIMARY KEY (`id`),
  UNIQUE KEY `online_ref` (`online_ref`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `bridges` (
  `id` INT NOT NULL AUTO_INCREMENT,
  `name` VARCHAR(255) NOT NULL DEFAULT '',
  `type` VARCHAR(255) NOT NULL DEFAULT '',
  `settings` TEXT NOT NULL DEFAULT '',
  PRIMARY KEY (`id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `claim_lines` (
  `id` INT NOT NULL AUTO_INCREMENT,
  `claim_id` INT NOT NULL,
  `patient_id` INT NOT NULL,
  `patient_procedure_id` INT NOT NULL,
  `description` VARCHAR(255) NOT NULL DEFAULT '',
  `status` INT NOT NULL DEFAULT 0,
  `amount` DECIMAL(10,2) NOT NULL DEFAULT 0,
  `amount_granted` DECIMAL(10,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (`id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `claim_mz301` (
  `claim_id` INT NOT NULL,
  `mz301` LONGTEXT NOT NULL DEFAULT '',
  `mz302` LONGTEXT NOT NULL DEFAULT '',
  PRIMARY KEY (`claim_id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `claims` (
  `id` INT NOT NULL AUTO_INCREMENT,
  `user_id` INT NOT NULL,
  `date` DATETIME NOT NULL,
  `processor` VARCHAR(255) NOT NULL DEFAULT '',
  `filename` VARCHAR(255) NOT NULL DEFAULT '',
  `recipient` VARCHAR(255) NOT NULL DEFAULT '',
  `total` DECIMAL(10,2) NOT NULL DEFAULT 0,
  `total_granted` DECIMAL(10,2) NOT NULL DEFAULT 0,
  `status` INT NOT NULL DEFAULT 0,
  PRIMARY KEY (`id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `communication` (
  `id` INT NOT NULL AUTO_INCREMENT,
  `user_id` INT NOT NULL,
  `patient_id` INT NOT NULL,
  `type` VARCHAR(64) NOT NULL DEFAULT '',
  `description` VARCHAR(255) NOT NULL DEFAULT '',
  `content` LONGTEXT NOT NULL DEFAULT '',
  `meta` TEXT NOT NULL DEFAULT '',
  `date_added` DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  PRIMARY KEY (`id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `countries` (
  `id` INT NOT NULL AUTO_INCREMENT,
  `description` VARCHAR(255) NOT NULL DEFAULT '',
  `code` VARCHAR(8) NOT NULL DEFAULT '',
  `active` TINYINT(1) NOT NULL DEFAULT 1,
  `default` TINYINT(1) NOT NULL DEFAULT 0,
  PRIMARY KEY (`id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `document_templates` (
  `id` INT NOT NULL AUTO_INCREMENT,
  `description` VARCHAR(255) NOT NULL DEFAULT '',
  `content` LONGTEXT NOT NULL DEFAULT '',
  PRIMARY KEY (`id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

INSERT INTO `document_templates` (`description`, `content`) VALUES
('Letter to the patient', '[Patient.DisplayName]\r\n[Patient.Address]\r\n[Patient.PostalCode] [Patient.City]\r\n\r\nDate of birth: [Patient.BirthDate]\r\nBSN: [Patient.SSN]\r\n\r\nDear [Patient.DisplayName],\r\n\r\n\r\n\r\nKind regards,\r\n\r\n[Operator.Name]\r\n');

CREATE TABLE `email_templates` (
  `id` INT NOT NULL AUTO_INCREMENT,
  `subject` VARCHAR(255) NOT NULL DEFAULT '',
  `body` LONGTEXT NOT NULL DEFAULT '',
  PRIMARY KEY (`id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `insurers` (
  `id` INT NOT NULL AUTO_INCREMENT,
  `uzovi` INT NOT NULL DEFAULT 0,
  `name` VARCHAR(255) NOT NULL DEFAULT '',
  `active` TINYINT(1) NOT NULL DEFAULT 1,
  PRIMARY KEY (`id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

INSERT INTO `insurers` (`uzovi`, `name`, `active`) VALUES
(3311, 'Zilveren Kruis', 1),
(9018, 'CZ', 1),
(7095, 'VGZ', 1),
(3332, 'Menzis', 1),
(7085, 'DSW', 1),
(3343, 'ONVZ', 1),
(3360, 'Zorg en Zekerheid', 1),
(7053, 'ENO (Salland)', 1),
(3358, 'a.s.r.', 1);

CREATE TABLE `invoices` (
  `id` INT NOT NULL AUTO_INCREMENT,
  `patient_id` INT NOT NULL,
  `description` VARCHAR(255) NOT NULL DEFAULT '',
  `date` DATE NOT NULL,
  `due_date` DATE NULL DEFAULT NULL,
  `amount` DECIMAL(10,2) NOT NULL DEFAULT 0,
  `amount_pending` DECIMAL(10,2) NOT NULL DEFAULT 0,
  `amount_paid` DECIMAL(10,2) NOT NULL DEFAULT 0,
  `paid` TINYINT(1) NOT NULL DEFAULT 0,
  `status` INT NOT NULL DEFAULT 0,
  `reminder_date` DATETIME NULL DEFAULT NULL,
  `reminder_document_id` INT NULL DEFAULT NULL,
  PRIMARY KEY (`id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `materials` (
  `id` INT NOT NULL AUTO_INCREMENT,
  `description` VARCHAR(255) NOT NULL DEFAULT '',
  `color` VARCHAR(16) NOT NULL DEFAULT '',
  `s1` VARCHAR(16) NOT NULL DEFAULT '',
  `s2` VARCHAR(16) NOT NULL DEFAULT '',
  `s3` VARCHAR(16) NOT NULL DEFAULT '',
  `s4` VARCHAR(16) NOT NULL DEFAULT '',
  `order` INT NOT NULL DEFAULT 0,
  `has_color` TINYINT(1) NOT NULL DEFAULT 0,
  `has_polish` TINYINT(1) NOT NULL DEFAULT 0,
  PRIMARY KEY (`id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `medical_conditions` (
  `id` INT NOT NULL AUTO_INCREMENT,
  `description` VARCHAR(255) NOT NULL DEFAULT '',
  `type` INT NOT NULL DEFAULT 0,
  `is_custom` TINYINT(1) NOT NULL DEFAULT 0,
  PRIMARY KEY (`id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `patient_anamnese` (
  `patient_id` INT NOT NULL,
  `is_anamnese_ok` TINYINT(1) NOT NULL DEFAULT 0,
  PRIMARY KEY (`patient_id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `patient_documents` (
  `id` INT NOT NULL AUTO_INCREMENT,
  `patient_id` INT NOT NULL,
  `user_id` INT NOT NULL,
  `description` VARCHAR(255) NOT NULL DEFAULT '',
  `content` LONGTEXT NOT NULL DEFAULT '',
  `date_added` DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  `type` INT NOT NULL DEFAULT 0,
  `data` LONGBLOB NULL DEFAULT NULL,
  `created_by_user` VARCHAR(255) NULL DEFAULT NULL,
  `include_in_patient_files` TINYINT(1) NULL DEFAULT 0,
  PRIMARY KEY (`id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `patient_dpsi` (
  `id` INT NOT NULL AUTO_INCREMENT,
  `patient_id` INT NOT NULL,
  `user_id` INT NOT NULL,
  `date` DATETIME NOT NULL,
  `index` INT NOT NULL DEFAULT 0,
  `category` VARCHAR(255) NOT NULL DEFAULT '',
  `description` VARCHAR(255) NOT NULL DEFAULT '',
  `notes` TEXT NOT NULL DEFAULT '',
  `values` TEXT NOT NULL DEFAULT '',
  PRIMARY KEY (`id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `patient_emergency` (
  `patient_id` INT NOT NULL,
  `accident` TINYINT(1) NOT NULL DEFAULT 0,
  `dentist` VARCHAR(255) NOT NULL DEFAULT '',
  `address` VARCHAR(255) NOT NULL DEFAULT '',
  `email` VARCHAR(255) NOT NULL DEFAULT '',
  PRIMARY KEY (`patient_id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `patient_endo` (
  `id` INT NOT NULL AUTO_INCREMENT,
  `patient_id` INT NOT NULL,
  `element` INT NOT NULL DEFAULT 0,
  `notes` TEXT NOT NULL DEFAULT '',
  `pulpa` INT NOT NULL DEFAULT 0,
  `treatment` INT NOT NULL DEFAULT 0,
  `canal_count` INT NOT NULL DEFAULT 0,
  `canal1_name` VARCHAR(255) NOT NULL DEFAULT '',
  `canal1_set_to` VARCHAR(255) NOT NULL DEFAULT '',
  `canal1_reference_point` VARCHAR(255) NOT NULL DEFAULT '',
  `canal1_length` VARCHAR(255) NOT NULL DEFAULT '',
  `canal1_main_file` VARCHAR(255) NOT NULL DEFAULT '',
  `canal2_name` VARCHAR(255) NOT NULL DEFAULT '',
  `canal2_set_to` VARCHAR(255) NOT NULL DEFAULT '',
  `canal2_reference_point` VARCHAR(255) NOT NULL DEFAULT '',
  `canal2_length` VARCHAR(255) NOT NULL DEFAULT '',
  `canal2_main_file` VARCHAR(255) NOT NULL DEFAULT '',
  `canal3_name` VARCHAR(255) NOT NULL DEFAULT '',
  `canal3_set_to` VARCHAR(255) NOT NULL DEFAULT '',
  `canal3_reference_point` VARCHAR(255) NOT NULL DEFAULT '',
  `canal3_length` VARCHAR(255) NOT NULL DEFAULT '',
  `canal3_main_file` VARCHAR(255) NOT NULL DEFAULT '',
  `canal4_name` VARCHAR(255) NOT NULL DEFAULT '',
  `canal4_set_to` VARCHAR(255) NOT NULL DEFAULT '',
  `canal4_reference_point` VARCHAR(255) NOT NULL DEFAULT '',
  `canal4_length` VARCHAR(255) NOT NULL DEFAULT '',
  `canal4_main_file` VARCHAR(255) NOT NULL DEFAULT '',
  `canal5_name` VARCHAR(255) NOT NULL DEFAULT '',
  `canal5_set_to` VARCHAR(255) NOT NULL DEFAULT '',
  `canal5_reference_point` VARCHAR(255) NOT NULL DEFAULT '',
  `canal5_length` VARCHAR(255) NOT NULL DEFAULT '',
  `canal5_main_file` VARCHAR(255) NOT NULL DEFAULT '',
  PRIMARY KEY (`id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `patient_identity` (
  `patient_id` INT NOT NULL,
  `type` VARCHAR(255) NOT NULL DEFAULT '',
  `number` VARCHAR(255) NOT NULL DEFAULT '',
  `serial` VARCHAR(255) NOT NULL DEFAULT '',
  PRIMARY KEY (`patient_id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `patient_medical_conditions` (
  `patient_id` INT NOT NULL,
  `medical_condition_id` INT NOT NULL,
  `checked` TINYINT(1) NOT NULL DEFAULT 0,
  PRIMARY KEY (`patient_id`, `medical_condition_id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `patient_medical_plan` (
  `patient_id` INT NOT NULL,
  `plan` TEXT NOT NULL DEFAULT '',
  `alcohol_use` TEXT NOT NULL DEFAULT '',
  `smoking` TEXT NOT NULL DEFAULT '',
  `fluor_use` TEXT NOT NULL DEFAULT '',
  `caries_risk` TEXT NOT NULL DEFAULT '',
  `oral_hygiene` TEXT NOT NULL DEFAULT '',
  `periodontal_risk` TEXT NOT NULL DEFAULT '',
  `lifestyle` TEXT NOT NULL DEFAULT '',
  `genetical_factors` TEXT NOT NULL DEFAULT '',
  `abrasion_risk` TEXT NOT NULL DEFAULT '',
  `parafunction` TEXT NOT NULL DEFAULT '',
  `short_term_goal` TEXT NOT NULL DEFAULT '',
  `long_term_goal` TEXT NOT NULL DEFAULT '',
  `details` TEXT NOT NULL DEFAULT '',
  PRIMARY KEY (`patient_id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `patient_parodontal` (
  `id` INT NOT NULL AUTO_INCREMENT,
  `patient_id` INT NOT NULL,
  `user_id` INT NOT NULL,
  `date` DATETIME NOT NULL,
  `description` TEXT NOT NULL DEFAULT '',
  `result` LONGTEXT NOT NULL DEFAULT '',
  `bleeding` DOUBLE NOT NULL DEFAULT 0,
  `plaque` DOUBLE NOT NULL DEFAULT 0,
  PRIMARY KEY (`id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `patient_photos` (
  `patient_id` INT NOT NULL,
  `data` MEDIUMBLOB NULL DEFAULT NULL,
  PRIMARY KEY (`patient_id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `patient_procedures` (
  `id` INT NOT NULL AUTO_INCREMENT,
  `patient_id` INT NOT NULL,
  `user_id` INT NOT NULL,
  `patient_treatment_plan_id` INT NULL DEFAULT NULL,
  `procedure_id` INT NULL DEFAULT NULL,
  `material_id` INT NULL DEFAULT NULL,
  `anesthesia_id` INT NULL DEFAULT NULL,
  `invoice_id` INT NULL DEFAULT NULL,
  `claim_id` INT NULL DEFAULT NULL,
  `element` INT NULL DEFAULT NULL,
  `jaw` INT NOT NULL DEFAULT 0,
  `surfaces` VARCHAR(32) NOT NULL DEFAULT '',
  `description` VARCHAR(255) NOT NULL DEFAULT '',
  `invoice_description` VARCHAR(255) NOT NULL DEFAULT '',
  `color` VARCHAR(16) NOT NULL DEFAULT '',
  `special_care` VARCHAR(255) NOT NULL DEFAULT '',
  `authorization_number` VARCHAR(255) NOT NULL DEFAULT '',
  `price` DECIMAL(10,2) NOT NULL DEFAULT 0,
  `price_material` DECIMAL(10,2) NOT NULL DEFAULT 0,
  `price_technical` DECIMAL(10,2) NOT NULL DEFAULT 0,
  `price_total` DECIMAL(10,2) NOT NULL DEFAULT 0,
  `total_price` DECIMAL(10,2) NOT NULL DEFAULT 0,
  `quantity` INT NOT NULL DEFAULT 1,
  `free` TINYINT(1) NOT NULL DEFAULT 0,
  `status` INT NOT NULL DEFAULT 0,
  `declaration_refused` TINYINT(1) NOT NULL DEFAULT 0,
  `date_added` DATE NOT NULL,
  `date_performed` DATE NULL DEFAULT NULL,
  `element_colors` TEXT NOT NULL DEFAULT '',
  `element_flags` INT NOT NULL DEFAULT 0,
  `element_overrides` TEXT NOT NULL DEFAULT '',
  `line_color` VARCHAR(16) NOT NULL DEFAULT '',
  `history` TINYINT(1) NOT NULL DEFAULT 0,
  PRIMARY KEY (`id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `patient_properties` (
  `patient_id` INT NOT NULL,
  `key` VARCHAR(255) NOT NULL,
  `value` TEXT NOT NULL DEFAULT '',
  PRIMARY KEY (`patient_id`, `key`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `patient_recalls` (
  `patient_id` INT NOT NULL,
  `appointment_category_id` INT NOT NULL,
  `recall_interval` INT NOT NULL DEFAULT 0,
  `recall_date` DATE NOT NULL,
  `last_visit_date` DATE NOT NULL DEFAULT '1000-01-01',
  `last_visit_user_id` INT NULL DEFAULT NULL,
  `reminder_type` INT NOT NULL DEFAULT 0,
  PRIMARY KEY (`patient_id`, `appointment_category_id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `patient_reminders` (
  `id` INT NOT NULL AUTO_INCREMENT,
  `user_id` INT NOT NULL,
  `patient_id` INT NOT NULL,
  `date` DATETIME NOT NULL,
  `reminder` TEXT NOT NULL DEFAULT '',
  `color` VARCHAR(16) NOT NULL DEFAULT '',
  `show_popup` TINYINT(1) NOT NULL DEFAULT 0,
  PRIMARY KEY (`id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `patient_types` (
  `id` INT NOT NULL AUTO_INCREMENT,
  `description` VARCHAR(255) NOT NULL DEFAULT '',
  `default` TINYINT(1) NOT NULL DEFAULT 0,
  PRIMARY KEY (`id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `patients` (
  `id` INT NOT NULL AUTO_INCREMENT,
  `patient_type_id` INT NOT NULL,
  `user_id` INT NOT NULL,
  `country_id` INT NOT NULL,
  `referrer_id` INT NOT NULL,
  `family_id` INT NULL DEFAULT NULL,
  `ssn` VARCHAR(32) NOT NULL DEFAULT '',
  `first_name` VARCHAR(255) NOT NULL DEFAULT '',
  `last_name` VARCHAR(255) NOT NULL DEFAULT '',
  `last_name_prefix` VARCHAR(64) NOT NULL DEFAULT '',
  `initials` VARCHAR(64) NOT NULL DEFAULT '',
  `display_name` VARCHAR(255) NOT NULL DEFAULT '',
  `gender` INT NOT NULL DEFAULT 0,
  `date_of_birth` DATE NOT NULL,
  `deceased` TINYINT(1) NOT NULL DEFAULT 0,
  `address_line1` VARCHAR(255) NOT NULL DEFAULT '',
  `postal_code` VARCHAR(32) NOT NULL DEFAULT '',
  `house_number` VARCHAR(32) NOT NULL DEFAULT '',
  `house_number_extra` VARCHAR(32) NOT NULL DEFAULT '',
  `street` VARCHAR(255) NOT NULL DEFAULT '',
  `city` VARCHAR(255) NOT NULL DEFAULT '',
  `remarks` TEXT NOT NULL DEFAULT '',
  `notes` TEXT NOT NULL DEFAULT '',
  `phone_number` VARCHAR(64) NOT NULL DEFAULT '',
  `work_number` VARCHAR(64) NOT NULL DEFAULT '',
  `mobile_number` VARCHAR(64) NOT NULL DEFAULT '',
  `email` VARCHAR(255) NOT NULL DEFAULT '',
  `email_cc` VARCHAR(255) NOT NULL DEFAULT '',
  `insurance_policy` VARCHAR(64) NOT NULL DEFAULT '',
  `uzovi` INT NOT NULL DEFAULT 0,
  `active` TINYINT(1) NOT NULL DEFAULT 1,
  `cov_check` DATETIME NULL DEFAULT NULL,
  `date_added` DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  PRIMARY KEY (`id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `procedure_categories` (
  `id` INT NOT NULL AUTO_INCREMENT,
  `procedure_list_id` INT NOT NULL,
  `description` VARCHAR(255) NOT NULL DEFAULT '',
  PRIMARY KEY (`id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `procedure_lists` (
  `id` INT NOT NULL AUTO_INCREMENT,
  `description` VARCHAR(255) NOT NULL DEFAULT '',
  `active` TINYINT(1) NOT NULL DEFAULT 1,
  PRIMARY KEY (`id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `procedures` (
  `id` INT NOT NULL AUTO_INCREMENT,
  `procedure_category_id` INT NOT NULL,
  `procedure_list_id` INT NOT NULL,
  `code` VARCHAR(32) NOT NULL DEFAULT '',
  `description` VARCHAR(255) NOT NULL DEFAULT '',
  `notes` TEXT NOT NULL DEFAULT '',
  `price` DECIMAL(10,2) NOT NULL DEFAULT 0,
  `price_fixed` TINYINT(1) NOT NULL DEFAULT 0,
  `code_fixed` TINYINT(1) NOT NULL DEFAULT 0,
  `element_flags` INT NOT NULL DEFAULT 0,
  `element_colors` TEXT NOT NULL DEFAULT '',
  `classification` VARCHAR(255) NULL DEFAULT NULL,
  `quantity_prompt` TINYINT(1) NOT NULL DEFAULT 0,
  `has_element` TINYINT(1) NOT NULL DEFAULT 0,
  `active` TINYINT(1) NOT NULL DEFAULT 1,
  PRIMARY KEY (`id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `referrers` (
  `id` INT NOT NULL AUTO_INCREMENT,
  `name` VARCHAR(255) NOT NULL DEFAULT '',
  `active` TINYINT(1) NOT NULL DEFAULT 1,
  PRIMARY KEY (`id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `restoration_reasons` (
  `id` INT NOT NULL AUTO_INCREMENT,
  `description` VARCHAR(255) NOT NULL DEFAULT '',
  PRIMARY KEY (`id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `settings` (
  `key` VARCHAR(255) NOT NULL,
  `value` TEXT NOT NULL DEFAULT '',
  PRIMARY KEY (`key`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `sms_templates` (
  `id` INT NOT NULL AUTO_INCREMENT,
  `description` VARCHAR(255) NOT NULL DEFAULT '',
  `message` TEXT NOT NULL DEFAULT '',
  PRIMARY KEY (`id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `specialists` (
  `id` INT NOT NULL AUTO_INCREMENT,
  `name` VARCHAR(255) NOT NULL DEFAULT '',
  `specialization` VARCHAR(255) NOT NULL DEFAULT '',
  `phone_number` VARCHAR(64) NOT NULL DEFAULT '',
  `email` VARCHAR(255) NOT NULL DEFAULT '',
  PRIMARY KEY (`id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `specializations` (
  `code` VARCHAR(32) NOT NULL,
  `description` VARCHAR(255) NOT NULL DEFAULT '',
  PRIMARY KEY (`code`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `tasks` (
  `id` INT NOT NULL AUTO_INCREMENT,
  `user_id` INT NULL DEFAULT NULL,
  `user_group_id` INT NULL DEFAULT NULL,
  `patient_id` INT NOT NULL,
  `description` TEXT NOT NULL DEFAULT '',
  `status` INT NOT NULL DEFAULT 0,
  `date_added` DATETIME NOT NULL DEFAULT CURRENT_TIMESTAMP,
  `appointment_category_id` INT NULL DEFAULT NULL,
  `duration` INT NULL DEFAULT NULL,
  PRIMARY KEY (`id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `transactions` (
  `id` INT NOT NULL AUTO_INCREMENT,
  `patient_id` INT NOT NULL,
  `invoice_id` INT NULL DEFAULT NULL,
  `claim_id` INT NULL DEFAULT NULL,
  `date` DATETIME NOT NULL,
  `type` VARCHAR(16) NOT NULL DEFAULT '',
  `description` VARCHAR(255) NOT NULL DEFAULT '',
  `amount` DECIMAL(10,2) NOT NULL DEFAULT 0,
  PRIMARY KEY (`id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `user_group_permissions` (
  `user_group_id` INT NOT NULL,
  `permission` VARCHAR(255) NOT NULL,
  PRIMARY KEY (`user_group_id`, `permission`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `user_groups` (
  `id` INT NOT NULL AUTO_INCREMENT,
  `description` VARCHAR(255) NOT NULL DEFAULT '',
  `deleted` TINYINT(1) NOT NULL DEFAULT 0,
  PRIMARY KEY (`id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `user_properties` (
  `user_id` INT NOT NULL,
  `key` VARCHAR(255) NOT NULL,
  `value` TEXT NOT NULL DEFAULT '',
  PRIMARY KEY (`user_id`, `key`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;

CREATE TABLE `users` (
  `id` INT NOT NULL AUTO_INCREMENT,
  `user_group_id` INT NOT NULL,
  `name` VARCHAR(255) NOT NULL DEFAULT '',
  `username` VARCHAR(255) NOT NULL DEFAULT '',
  `password` VARCHAR(255) NOT NULL DEFAULT '',
  `code` VARCHAR(64) NOT NULL DEFAULT '',
  `specialization` VARCHAR(255) NOT NULL DEFAULT '',
  `phone` VARCHAR(64) NOT NULL DEFAULT '',
  `email` VARCHAR(255) NOT NULL DEFAULT '',
  `address` VARCHAR(255) NOT NULL DEFAULT '',
  `provider` TINYINT(1) NOT NULL DEFAULT 0,
  `administrator` TINYINT(1) NOT NULL DEFAULT 0,
  `active` TINYINT(1) NOT NULL DEFAULT 1,
  `deleted` TINYINT(1) NOT NULL DEFAULT 0,
  PRIMARY KEY (`id`)
) ENGINE=InnoDB DEFAULT CHARSET=utf8mb4;
