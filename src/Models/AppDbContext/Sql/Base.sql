-- The stamp sequence of StampGenerator, and the rows that a new database starts with: the role
-- types (one per Role value), the installation (unpaid: no payment date, no demo mode), its owner,
-- and the login sa with role SA (initial password "sa", changed with api/Login/ChangePass).

CREATE SEQUENCE IF NOT EXISTS public.stamp_seq;

INSERT INTO public.auth_role_types (id, name, has_sub_role) VALUES
    (-1, 'Суперадмин', false),
    (0, 'Любой авторизированный пользователь', false),
    (1, 'Администратор', false),
    (2, 'Пользователь', false),
    (3, 'Mobile', false);

INSERT INTO public.internals (id, payment_date, payment_demo_mode, last_device_data_id, last_gate_events_id,
                              last_gate_alarms_id, last_gate_counters_id, last_station_events_id, name_text,
                              date_created, is_reader_for_internal)
VALUES ('00000000-0000-0000-0000-000000000001', NULL, NULL, 0, 0, 0, 0, 0, 'Installation', now(), false);

INSERT INTO public.owners (id, name, date_created, version, internal_id, is_use_ekp)
VALUES ('00000000-0000-0000-0000-000000000001', 'Owner', now(), 0, '00000000-0000-0000-0000-000000000001', false);

INSERT INTO public.auth_logins (owner_id, login, pass_md5, pass_salt, first_name, second_name, last_name,
                                date_created, expired, is_deleted, stamp)
SELECT '00000000-0000-0000-0000-000000000001', 'sa', upper(md5(s.salt || 'sa')), s.salt,
       'Администратор', 'Администратор', 'Администратор', now(), now() + interval '10 years', false,
       nextval('public.stamp_seq')
FROM (SELECT md5(random()::text) AS salt) s;

INSERT INTO public.auth_login_roles (login_id, role_type_id, role_sub_id)
SELECT id, -1, -1 FROM public.auth_logins WHERE login = 'sa';

INSERT INTO public.auth_login_roles_exts (login_id, is_view_monitoring, is_view_eas, is_view_safe_keepers,
                                          is_view_stations, is_view_smart_shelves, is_view_desktop_readers,
                                          is_view_acs, is_view_librarian, is_view_book_keeping, is_view_reports,
                                          is_view_kpi_analytic, is_view_face_detect, is_view_users, is_view_settings)
SELECT id, true, true, true, true, true, true, true, true, true, true, true, true, true, true
FROM public.auth_logins WHERE login = 'sa';
